/*
 * Shows the remaining game time as an mm:ss label and an elapsed-fraction fill. In the final 30
 * seconds it plays a tick on even seconds.
 */
using UnityEngine;

public class GameClock : MonoBehaviour {
    private static GameClock _instance;
    public UIFilledSprite _fillSprite;
    private UISlider _slider;
    private UILabel _timeLabel;

    private int _lastSecond;
    
    void Start() {
        _instance = this;

        _timeLabel = transform.Find("Label").GetComponent(typeof(UILabel)) as UILabel;
        _timeLabel.text = "0";

        _slider = GetComponent(typeof(UISlider)) as UISlider;

        _lastSecond = 60;
    }

    void Update() {
    }

    public static GameClock GetInstance() {
        return _instance;
    }


    public void UpdateTime(double mSecs, int totalTime)
    {
        // mSecs is elapsed milliseconds. With totalTime 60 and mSecs 45500, the fill is about 0.76
        // and sec is 60 - 45 = 15, shown as "00:15".
        _fillSprite.fillAmount = (float)(mSecs/(totalTime*1000));
        int sec =(int)(totalTime - Mathf.Floor((float)(mSecs/1000)));
        _timeLabel.text = (sec/60).ToString("00")+":"+(sec%60).ToString("00");
        // _lastSecond lets each second sound at most once across repeated calls. Ticks fall on 30,
        // 28 and so on down to 2, never on 0.
        if (sec <= 30 && sec != _lastSecond) {
            _lastSecond = sec;
            if (sec % 2 == 0 && sec != 0) {
                MusicManager.GetInstance().PlaySE(17, 100, 2);
            }
        }
    }

    /// <summary>
    /// Gives the same display as UpdateTime but never plays the tick or touches _lastSecond.
    /// </summary>
    public void UpdateTimeEx(double mSecs, int totalTime) {
        _fillSprite.fillAmount = (float)(mSecs / (totalTime * 1000));
        int sec = (int)(totalTime - Mathf.Floor((float)(mSecs / 1000)));
        _timeLabel.text = (sec / 60).ToString("00") + ":" + (sec % 60).ToString("00");
    }

}
