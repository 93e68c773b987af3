/*
 * Animates a popup window in and out with iTween. Start finds the background, title, close button
 * and black cover by child name and sets them to alpha 0. It also records the position of every
 * child whose name starts with "Delay" and moves that child far off-screen. The first Update
 * starts ShowWindowAnimCo, which slides and fades the window in, then the close button, then puts
 * back and reveals each delayed child in turn. CloseWindow runs HideWindowAnimCo, which fades
 * everything, moves and rotates the window away, notifies by window type and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class PopupWindowBodyScript : MonoBehaviour {

	/// <summary>
	/// Only POPUP_WINDOW_STAGE_PASS (in ShowWindowComplete) and POPUP_WINDOW_PAUSE (in PostNotify)
	/// trigger extra work here.
	/// </summary>
	public WindowType windowType;
	private UISprite windowBgSprite;
	private UILabel windowTitleLabel;
	private UISprite windowCloseButtonSprite;
	private UISprite windowBlackCoverSprite;
	/// <summary>
	/// Holds DelayedObject entries in child order; Start fills the list and both coroutines walk
	/// it.
	/// </summary>
	private ArrayList windowDelayedObjects;

	public const int POP_WINDOW_BLACK_COVER_WIDTH = 1200;
	public const int POP_WINDOW_BLACK_COVER_HEIGHT = 2000;
	public const int POP_WINDOW_CLOSE_BUTTON_SIZE = 90;
	public const int POP_WINDOW_TITLE_FONT_SIZE = 48;
	/// <summary>
	/// Private and left false in this class, so both coroutines fade the delayed children rather
	/// than scale them.
	/// </summary>
	private bool popWindowDelayedObjectsScaleInFlag = false;
	public const float TEST_FACTOR = 5.0f;
	public const float POP_WINDOW_TIME_BEFORE_CLOSE_BUTTON_TWEEN_IN = 0.3f;
	public const float POP_WINDOW_TIME_BEFORE_DELAYED_OBJECTS_TWEEN_IN = 0.1f;
	public const float POP_WINDOW_TIME_BEFORE_DELAYED_OBJECTS_GAP = 0.1f;
	public const float POP_WINDOW_TWEEN_BACKGROUND_ALPHA_IN = 0.4f;
	public const float POP_WINDOW_TWEEN_BACKGROUND_ALPHA_OUT = 0.4f;
	public const float POP_WINDOW_TWEEN_CLOSEBUTTON_ALPHA_IN = 0.3f;
	public const float POP_WINDOW_TWEEN_CLOSEBUTTON_ALPHA_OUT = 0.3f;
	public const float POP_WINDOW_TWEEN_DELAY_OBJECTS_IN = 0.3f;
	public const float POP_WINDOW_TWEEN_DELAY_OBJECTS_OUT = 0.3f;
	/// <summary>
	/// Both scale constants are 0, so the scale branch would start from zero size and shrink back
	/// to zero.
	/// </summary>
	public const float POP_WINDOW_DLAY_OBJECTS_START_SCALE = 0.0f; //for scale only
	public const float POP_WINDOW_DLAY_OBJECTS_END_SCALE = 0.0f; //for scale only
	public const float POP_WINDOW_BLACK_COVER_ALPHA = 0.6f;
	/// <summary>
	/// The window enters from 120 units left of and below its resting place. Because
	/// HideWindowAnimCo subtracts the X offset, it leaves toward 120 right and 120 below.
	/// </summary>
	public const float POP_WINDOW_BIRTH_POS_X = -120.0f;
	public const float POP_WINDOW_BIRTH_POS_Y = -120.0f;
	/// <summary>
	/// The window enters rotating from -15 degrees on Z and leaves rotating to +15.
	/// </summary>
	public const float POP_WINDOW_BIRTH_ROTATION = 15.0f;

	public enum WindowType
	{
		POPUP_WINDOW_PURCHASE_COINS,
		POPUP_WINDOW_THEME,
		POPUP_WINDOW_WARNING,
		POPUP_WINDOW_MESSAGE,
		POPUP_WINDOW_DAILY_SPIN,
		POPUP_WINDOW_FACEBOOK,
		POPUP_WINDOW_EMAIL,
		POPUP_WINDOW_NEWS,
		POPUP_WINDOW_REVIEW,
		POPUP_WINDOW_SETTING,
		POPUP_WINDOW_LIMIT_OFFER,
		POPUP_WINDOW_EXP,
		POPUP_WINDOW_STATISTIC,
		POPUP_WINDOW_PAUSE,
		POPUP_WINDOW_STAGE_FAIL,
		POPUP_WINDOW_STAGE_TARGET,
		POPUP_WINDOW_TRAINING,
		POPUP_WINDOW_STAGE_PASS,
		POPUP_WINDOW_BOOST_PURCHASE,
		POPUP_WINDOW_BLOCK_PUZZLE_FAILED,
 		POPUP_WINDOW_BONUS_FLASH,
		POPUP_WINDOW_DAILY_BONUS,
		POPUP_WINDOW_CHRISTMAS_PURCHASE,
		POPUP_WINDOW_FIRST_PURCHASE,
		POPUP_WINDOW_LIMIT_TIME_OFFER,
		POPUP_WINDOW_STAGE_DESC,
		POPUP_WINDOW_OUT_MOVE,
		POPUP_WINDOW_PURCHASE_LIFE,
		POPUP_WINDOW_TRAINING_WINDOW_IMAGE,
		POPUP_WINDOW_TRAINING_WINDOW,
		POPUP_WINDOW_TRAINING_WINDOW_ex,
		POPUP_WINDOW_HOUSE_AD,
	}


	/// <summary>
	/// Pairs a child with the local position captured before Start moved it off-screen, so the show
	/// animation can put it back.
	/// </summary>
	class DelayedObject
	{
		
		private GameObject _targetObject;
		private Vector3 _origPosition;

		public DelayedObject(GameObject targetObject , Vector3 origPosition)
		{
			_targetObject = targetObject;
			_origPosition = origPosition;
		}

		public GameObject TargetObject
		{
			get{return _targetObject; }
		}
		
		public Vector3 OrigPosition
		{
			get{return _origPosition;}
		}

	}

	// Use this for initialization
	void Start () {
	
		windowBgSprite = transform.Find("windowBg").GetComponent(typeof(UISprite)) as UISprite;
		windowTitleLabel = transform.Find("windowTitleLabel").GetComponent(typeof(UILabel)) as UILabel;
		windowCloseButtonSprite = transform.Find("windowCloseButton").GetComponent(typeof(UISprite)) as UISprite;
		windowBlackCoverSprite = transform.Find("windowBlackCover").GetComponent(typeof(UISprite)) as UISprite;

		//窗口中的元素可见之前我们会暂时将它放到远处。所以在这开始前我们将它们所有原始的位置储存
		windowDelayedObjects = new ArrayList();

		// Children are only moved, not reparented, so childCount stays fixed during the loop.
		for (int i = 0 ; i <  transform.childCount ; i++ )
		{
			//找出需要作为动画元素的子对象
			if (transform.GetChild(i).name.StartsWith("Delay"))
			{
				//我们将它们原始的位置储存
				windowDelayedObjects.Add(new DelayedObject(transform.GetChild(i).gameObject, transform.GetChild(i).localPosition));

				//先将它们放到看不到的地方，之后动画开始时它们就会动态地进入视野
				transform.GetChild(i).localPosition = new Vector3(-20000,-20000,0);
			}
		}
		SetTitle();

		//初始化窗口隐藑
		windowBgSprite.alpha = 0;
		// All four parts start at alpha 0, so nothing shows before ShowWindowAnimCo fades them in.
		windowBlackCoverSprite.alpha = 0;
		windowTitleLabel.alpha = 0;
		windowCloseButtonSprite.alpha = 0;
	}

	IEnumerator ShowWindowAnimCo()
	{
		_tweenInFlag = true;

		// The background, cover and title fade together over 0.4 s; the cover stops at 0.6 alpha
		// so what lies behind stays partly visible.
		iTween.FadeTo(windowBgSprite.gameObject,iTween.Hash("alpha",1,"time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_IN));
				
		iTween.FadeTo(windowBlackCoverSprite.gameObject,iTween.Hash("alpha",POP_WINDOW_BLACK_COVER_ALPHA,"time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_IN));

		iTween.FadeTo(windowTitleLabel.gameObject,iTween.Hash("alpha",1,"time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_IN));

		//背景进入动画开始 
		Vector3 windowOrigPos = transform.localPosition;
		
		//显示前先放到看不到的地方
		transform.localPosition = new Vector3(windowOrigPos.x + POP_WINDOW_BIRTH_POS_X, windowOrigPos.y + POP_WINDOW_BIRTH_POS_Y, windowOrigPos.z) ;
		
		//开始动画
		iTween.MoveTo(gameObject,iTween.Hash("position",windowOrigPos, 
		                                     "time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_IN, 
		                                     "easetype",iTween.EaseType.easeOutBack,"islocal",true));
		
		//开始旋转
		iTween.RotateFrom(gameObject, iTween.Hash("rotation", new Vector3(0,0,-POP_WINDOW_BIRTH_ROTATION),
		                                          "time", POP_WINDOW_TWEEN_BACKGROUND_ALPHA_IN,
		                                          "islocal",true,
		                                          "easetype",iTween.EaseType.easeOutBack)); 
		//背景进入动画结束

		yield return new WaitForSeconds(POP_WINDOW_TIME_BEFORE_CLOSE_BUTTON_TWEEN_IN);

		// This runs 0.3 s in, while the 0.4 s background tweens are still finishing.
		iTween.FadeTo(windowCloseButtonSprite.gameObject,iTween.Hash("alpha",1,"time",POP_WINDOW_TWEEN_CLOSEBUTTON_ALPHA_IN));
		
		//弹出子对象开始
		foreach (DelayedObject delayedObject in windowDelayedObjects)
		{
			//需要显示子对象之前，我们先把它放回原位

			delayedObject.TargetObject.transform.localPosition = delayedObject.OrigPosition;

			//如果我们希望它们的大小是按照从小往大慢慢长出来
			if (popWindowDelayedObjectsScaleInFlag)
			{
				// The scale is captured before it is zeroed so that ScaleTo can grow the child
				// back to it.
				Vector3 scale = delayedObject.TargetObject.transform.localScale;
				delayedObject.TargetObject.transform.localScale = scale * POP_WINDOW_DLAY_OBJECTS_START_SCALE;

				iTween.ScaleTo(delayedObject.TargetObject,iTween.Hash("scale",scale,"time",POP_WINDOW_TWEEN_DELAY_OBJECTS_IN,"islocal",true));
			}
			else
				iTween.FadeFrom(delayedObject.TargetObject,iTween.Hash("alpha",0,"time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_IN));

			// Each delayed child starts 0.1 s after the one before; with three children they start
			// at 0.3, 0.4 and 0.5 s.
			yield return new WaitForSeconds(POP_WINDOW_TIME_BEFORE_DELAYED_OBJECTS_GAP);

			
		}

		// With the final 0.1 s gap this waits 0.4 s after the last child started, matching the 0.4
		// s FadeFrom. In the three-child example ShowWindowComplete runs at 0.9 s.
		yield return new WaitForSeconds(POP_WINDOW_TWEEN_DELAY_OBJECTS_IN);

		//弹出子对象结束

		_tweenInFlag = false;
		ShowWindowComplete();
	}

	private void ShowWindowComplete()
	{
		// For a stage-pass window, the StagePassPanel on the same object is told the panel has
		// loaded; other types do nothing.
		if (windowType == WindowType.POPUP_WINDOW_STAGE_PASS)
		{
			StagePassPanel stagePassPanel = GetComponent(typeof(StagePassPanel)) as StagePassPanel;
			stagePassPanel.PanelLoaded();
		}
	}

	/// <summary>
	/// Set by CloseWindow and never cleared; the object is destroyed once the hide animation ends.
	/// </summary>
	private bool _closingFlag = false;

	public bool ClosingFlag{
		get {
			return _closingFlag;
		}
	}

	//因为这是异步，所以关闭窗口的调用不影响调用者运行
	public void CloseWindow()
	{
		// ClosingFlag reports true from this call on, while the hide animation is still running.
		_closingFlag = true;

		StartCoroutine(HideWindowAnimCo());
	}

	IEnumerator HideWindowAnimCo()
	{
		_tweenOutFlag = true;
		
		// Delayed children fade over 0.3 s, shorter than the 0.4 s background fade, so they vanish
		// first.
		foreach (DelayedObject delayedObject in windowDelayedObjects)
		{
			if (popWindowDelayedObjectsScaleInFlag)
			{
				Vector3 scale = delayedObject.TargetObject.transform.localScale;
				iTween.ScaleTo(delayedObject.TargetObject,iTween.Hash("scale",scale * POP_WINDOW_DLAY_OBJECTS_END_SCALE
				                                            ,"time",POP_WINDOW_TWEEN_DELAY_OBJECTS_OUT,"islocal",true));
			}
			else
				iTween.FadeTo(delayedObject.TargetObject,iTween.Hash("alpha",0,"time",POP_WINDOW_TWEEN_DELAY_OBJECTS_OUT));

		}

		iTween.FadeTo(windowCloseButtonSprite.gameObject,iTween.Hash("alpha",0,"time",POP_WINDOW_TWEEN_CLOSEBUTTON_ALPHA_OUT));

		iTween.FadeTo(windowBgSprite.gameObject,iTween.Hash("alpha",0,"time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_OUT));
		
		iTween.FadeTo(windowBlackCoverSprite.gameObject,iTween.Hash("alpha",0,"time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_OUT));

		iTween.FadeTo(windowTitleLabel.gameObject,iTween.Hash("alpha",0,"time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_OUT));
		
		//动画进入背景
		Vector3 windowOrigPos = transform.localPosition;
		
		// The exit starts from the current local position, so it begins wherever the window is
		// when CloseWindow is called.
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(windowOrigPos.x - POP_WINDOW_BIRTH_POS_X , windowOrigPos.y + POP_WINDOW_BIRTH_POS_Y, windowOrigPos.z), 
		                                     "time",POP_WINDOW_TWEEN_BACKGROUND_ALPHA_OUT,
		                                     "easetype",iTween.EaseType.easeInBack,"islocal",true));
		
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,0,POP_WINDOW_BIRTH_ROTATION),
		                                        "time", POP_WINDOW_TWEEN_BACKGROUND_ALPHA_OUT,
		                                        "islocal",true,
		                                        "easetype",iTween.EaseType.easeInBack));    	

		// Waits out the 0.4 s background tweens before notifying and destroying.
		yield return new WaitForSeconds(POP_WINDOW_TWEEN_BACKGROUND_ALPHA_OUT);

		// MessageWindow hears that a pause window closed only after its exit animation has run.
		PostNotify();

		Destroy(gameObject);
		
		_tweenOutFlag = true;
	}

	private void PostNotify()
	{
		if (windowType == WindowType.POPUP_WINDOW_PAUSE)
		{
			MessageWindow.GetInstance().NotifyPauseWindowClosed();
		}
	}

	private bool _tweenInFlag;
	private bool _tweenOutFlag;
	private int _frameIndex = 0;
	// Update is called once per frame
	void Update () {
		// The show animation starts once, on the first Update, after Start has found the parts and
		// hidden them.
		if (!_initFlag)
		{
			StartCoroutine(ShowWindowAnimCo());
			_initFlag = true;
		}
		_frameIndex++;
	}

	/// <summary>
	/// Keeps the show coroutine from starting more than once.
	/// </summary>
	private bool _initFlag = false;

	public void SetTitle()
	{
	}
}
