/*
 * Runs the bottom prop bar: clicks on four prop slots either spend corns at once or arm a prop
 * that is paid for later, and the bar slides in and out with iTween. Reshuffle (2) and time (4)
 * are charged as soon as they are clicked. Hammer (1) and bomb (3) are toggles: a click arms one
 * and disarms the other. Their corns are taken only when NotifyPropUsed reports that the drag
 * ended while the prop was still armed. ChuiPressed and BombPressed expose the armed flags to
 * other code, and the singleton is set in Start.
 */
using UnityEngine;

public class GameBottomViewBanner : MonoBehaviour {
    private static GameBottomViewBanner _instance;

    //道具所需腐竹数量

    public const int PROP_COINS_1 = 300;
    /// <summary>
    /// PROP_COINS_n is the price of prop index n, as used by both Notify methods.
    /// </summary>
    public const int PROP_COINS_2 = 300;

    public const int PROP_COINS_3 = 500;
    public const int PROP_COINS_4 = 120;

    /// <summary>
    /// Local y positions for the hidden and shown bar. They are public, so the inspector can
    /// override them until AjustCoordinates resets them to these defaults.
    /// </summary>
    public int HIDE_POS_Y = -1250;
    public int SHOW_POS_Y = -980;
    public float tweenTime = 1.0f;

    public PropItemScript prop1Script;
    public PropItemScript prop2Script;
    public PropItemScript prop3Script;
    public PropItemScript prop4Script;

    public GameObject timePropBulletPrefab;
    public GameObject chuiPropBulletPrefab;
    public GameObject bombPropBulletPrefab;

    //使用标记
    private bool _chuiPressed = false;
    private bool _bombPressed = false;

    public bool ChuiPressed {
        set {
            _chuiPressed = value;
        }
        get {
            return _chuiPressed;
        }
    }

    public bool BombPressed {
        set {
            _bombPressed = value;
        }
        get {
            return _bombPressed;
        }
    }

    //通知道具拖动事件结束，需要产生道具
    public void NotifyPropUsed(int pIndex) {
        // Only indices 1 and 3 are handled, and only when armed. The flag is cleared before
        // charging, so a second report for the same arming charges nothing.
        switch (pIndex) {
            case 1:
                if (_chuiPressed) {
                    _chuiPressed = false;

                    prop1Script.DisableFocus();

                    MusicManager.GetInstance().PlaySE(19, 100, 2);

                    //扣除腐竹
                    UserManager.GetInstance().UseCorns(PROP_COINS_1);

                    Umeng.GA.Use("Chui", 1, PROP_COINS_1);
                    
                }
            break;
            case 3:
                if (_bombPressed) {
                    _bombPressed = false;
                    
                    prop3Script.DisableFocus();

                    MusicManager.GetInstance().PlaySE(19, 100, 2);

                    //扣除腐竹
                    UserManager.GetInstance().UseCorns(PROP_COINS_3);
                    Umeng.GA.Use("Bomb", 1, PROP_COINS_3);
                }
            break;

        }
    }

    //监听点击
    public void NotifyPropClicked(int pIndex) {

        // Clicking an armed hammer or bomb again disarms it without charging. With too few corns,
        // any prop opens the purchase window instead.
        switch (pIndex) {
            case 1:

                // Hammer and bomb cannot be armed together, so a hammer click first drops an armed
                // bomb.
                if (_bombPressed) {
                    _bombPressed = false;
                    prop3Script.DisableFocus();
                }

                if (_chuiPressed) {
                    _chuiPressed = false;
                    prop1Script.DisableFocus();

                    MusicManager.GetInstance().PlayButtonClickSound();

                } else {

                    // Arming only checks the balance, and nothing is deducted until
                    // NotifyPropUsed(1). For example, 299 corns is below 300 and opens the
                    // purchase window.
                    if(UserManager.GetInstance().Corns < PROP_COINS_1) {
                        MessageWindow.GetInstance().PurchaseGoldCorns();
                        MusicManager.GetInstance().PlayButtonClickSound();
                    } else {
                        _chuiPressed = true;

                        //锤子道具进入启用状态
                        prop1Script.EnableFocus();

                        MusicManager.GetInstance().PlayButtonClickSound();
                    }
                }

                break;

            case 2:

                if(UserManager.GetInstance().Corns < PROP_COINS_2) {
                    MessageWindow.GetInstance().PurchaseGoldCorns();
                    MusicManager.GetInstance().PlayButtonClickSound();

                } else {

                    //触发道具行为
                    //产生重排的道具效果
                    GameEngine.GetInstance().GameReinit();
                    //扣除腐竹
                    UserManager.GetInstance().UseCorns(PROP_COINS_2);

                    Umeng.GA.Use("Refresh", 1, PROP_COINS_2);

                    MusicManager.GetInstance().PlaySE(19, 100, 2);
                }
           

                break;

            case 3:
                 // Mirror of case 1: an armed hammer is dropped before the bomb is toggled.
                 if (_chuiPressed) {
                    _chuiPressed = false;
                    prop1Script.DisableFocus();
                 }

                 if (_bombPressed) {
                    _bombPressed = false;
                    prop3Script.DisableFocus();

                     MusicManager.GetInstance().PlayButtonClickSound();
                 } else {

                    if (UserManager.GetInstance().Corns < PROP_COINS_3) {
                        MessageWindow.GetInstance().PurchaseGoldCorns();
                        MusicManager.GetInstance().PlayButtonClickSound();
                    } else {
                        _bombPressed = true;

                        prop3Script.EnableFocus();

                        MusicManager.GetInstance().PlayButtonClickSound();
                    }
                 }
            break;

            case 4:

                // With 119 corns the time prop is refused; with 120 it is bought and the balance
                // drops to 0.
                if (UserManager.GetInstance().Corns < PROP_COINS_4) {
                    MessageWindow.GetInstance().PurchaseGoldCorns();
                    MusicManager.GetInstance().PlayButtonClickSound();
                } else {

                UserManager.GetInstance().UseCorns(PROP_COINS_4);

                    Umeng.GA.Use("Time", 1, PROP_COINS_4);

                // 触发道具行为

                // 时间道具
                MusicManager.GetInstance().PlaySE(19,100,2);

                    // The time bullet is spawned as a sibling of this bar and scaled 50 by 50. It
                    // is placed at the time slot's world position, with z reduced by 0.2.
                    GameObject bullet = Instantiate(timePropBulletPrefab);
                    bullet.transform.parent = transform.parent;
                    bullet.transform.localScale = new Vector3(50, 50, 1);

                    bullet.transform.position = new Vector3(prop4Script.transform.position.x, prop4Script.transform.position.y, prop4Script.transform.position.z-0.2f );
                }
            break;

        }

        // Corns spent by reshuffle or time may leave too few for an armed hammer or bomb, which is
        // then disarmed.
        if (_chuiPressed && UserManager.GetInstance().Corns < PROP_COINS_1) {
            _chuiPressed = false;
            prop1Script.DisableFocus();
        }
        if (_bombPressed && UserManager.GetInstance().Corns < PROP_COINS_3) {
            _bombPressed = false;
            prop3Script.DisableFocus();
        }
    }

    void Start() {
        _instance = this;
    }


    public void AjustCoordinates() {
        
            HIDE_POS_Y = -1250;
            SHOW_POS_Y = -980;
    }

    public static GameBottomViewBanner GetInstance() {
        return _instance;
    }

    void Update() {

    }

    //隐藏底部遮罩
    public void HideWindowIM() {
        // Jumps straight to HIDE_POS_Y with no tween, unlike HideWindow.
        transform.localPosition = new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z);
    }

    public void HideWindow() {
        // Tweens the local y to HIDE_POS_Y over tweenTime seconds and keeps x and z. The
        // completion callback does nothing.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z), "time", tweenTime, "islocal", true, "onComplete", "OnWindowHideComplete", "onCompleteTarget", gameObject));
    }
    void OnWindowHideComplete() {

    }

    //显示底部遮罩
    public void ShowWindow() {
        		
        //由于UI根会自动伸缩高度到960,需要增加一个高度值转换
        iTween.MoveTo(  gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, SHOW_POS_Y - MyUIRoot.GetInstance().GetMagicHeight(), transform.localPosition.z), "time", tweenTime, "islocal", true, "onComplete", "OnWindowShowComplete", "onCompleteTarget", gameObject));
    }
    void OnWindowShowComplete() {

    }
}
