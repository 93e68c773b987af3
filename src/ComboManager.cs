/*
 * Keeps a combo count in a lazily created singleton. Action increases the count when called within
 * COMBO_TIME_GAP milliseconds (3000) of the previous action and resets it otherwise, then passes
 * combo * 10 to the game view as bonus score. GetCombo also resets on timeout and sends the
 * remaining share of the window to the combo slider.
 */
using System;
using UnityEngine;

public class ComboManager
{
    static ComboManager _instance;
    const int COMBO_TIME_GAP = 3000;

    int _combo;

    DateTime lastComboTime;

    private ComboManager()
    {
        _combo = 0;
    }

    public static ComboManager GetInstance()
    {
        if( _instance == null )
        {
            _instance = new ComboManager();
        }
        return _instance;
    }

    public void Start()
    {
        _combo = 0;
        lastComboTime = DateTime.Now;
    }

    public void Wrong()
    {
        _combo = 0;
    }

    public void Action()
    {
        // Before Start, lastComboTime is DateTime.MinValue, so the first gap is huge and the count
        // resets.
        TimeSpan span = DateTime.Now.Subtract(lastComboTime);
        if (span.TotalMilliseconds > COMBO_TIME_GAP)
        {
            _combo = 0;
            ComboSlider.GetInstance().UpdateAmt(0);
        }
        else
            _combo++;

        lastComboTime = DateTime.Now;
        ComboSlider.GetInstance().UpdateAmt(1);

        // Successive quick actions give bonuses of 0, 10, 20 and so on, because the first action
        // after a gap leaves the combo at 0.
        GameView.GetInstance().AddScoreByCombo(_combo * 10);
    }

    public int GetCombo()
    {
        DateTime now = DateTime.Now;
        TimeSpan span = now.Subtract(lastComboTime);
        if (span.TotalMilliseconds > COMBO_TIME_GAP)
        {
            _combo = 0;
            ComboSlider.GetInstance().UpdateAmt(0);
        }
        else
        {
            // Example: 1200 ms after the last action, the slider gets 1 - 1200 / 3000 = 0.6.
            ComboSlider.GetInstance().UpdateAmt(1 - (float)( now.Subtract(lastComboTime).TotalMilliseconds / COMBO_TIME_GAP));
        }

        return _combo;
    }
}
