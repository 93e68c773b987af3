using UnityEngine;

public class CurrentLifeAddTimeLabel : MonoBehaviour
{
    /// <summary>
    /// Lazy-mode skill that turns lives unlimited.
    /// </summary>
    public bool magicFlag = false;      //懒人变身技能   变成无线

    private UILabel _label;

    // Use this for initialization
    void Start()
    {
        _label = transform.GetComponent( typeof (UILabel)) as UILabel;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer shows 00:00 only when the skill is on and lives are already full. Otherwise it
        // shows the real refill countdown.
        if (magicFlag && LifeManager.GetInstance().LifeFull)
        {
            _label.text = "00:00";
        }
        else
        {
            _label.text = LifeManager.GetInstance().GetTimeUntilNextLife();
        }
    }
}
