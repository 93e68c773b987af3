using UnityEngine;

public class CurrentLivesLabel : MonoBehaviour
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
        // With the skill on, this always shows the maximum with an x prefix instead of the current
        // count.
        if (magicFlag)
        {
            _label.text = "x" + LifeManager.GetInstance().MaxLives.ToString ();
        }
        else
        {
            _label.text = LifeManager.GetInstance().CurrentLives.ToString ();
        }
    }
}
