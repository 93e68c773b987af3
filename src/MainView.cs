/*
 * Keeps a static handle to the started instance, lifts topObjs by a height taken from MyUIRoot,
 * and tracks whether the stage view is shown while opening or closing the leaderboard panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainView : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Start, so GetInstance returns null until this component has started.
    /// </summary>
    private static MainView _instance;

    private GameObject wrapperObj;

    private Vector3 origPosTop;
    public GameObject topObjs;

    private const int HIDE_OFFSET_X = 800;

	private bool stageViewShow;
	private float tweenTime = 0.66f;

    // Use this for initialization
    void Start()
    {
        _instance = this;

        // Captured before ResetPos so that repeated calls offset from the original y and do not
        // stack.
        origPosTop = topObjs.transform.localPosition;

        ResetPos();
    }

    public void ResetPos()
    {
        // Only y changes; x and z keep their current values.
        topObjs.transform.localPosition = new Vector3(topObjs.transform.localPosition.x, origPosTop.y + MyUIRoot.GetInstance().GetMagicHeight(), topObjs.transform.localPosition.z);
    }

    // Update is called once per frame
    void Update()
    {



    }


    public static MainView GetInstance()
    {
        return _instance;
    }



    public void ShowStageView()
    {
		stageViewShow = true;
		FacebookLeaderboardPannel.GetInstance ().ShowWindow (false, false, 0);
    }

    public void HideStageViewIM()
    {
		stageViewShow = false;
		FacebookLeaderboardPannel.GetInstance ().HideWindow ();
    }

    public void HideStageView()
    {
		stageViewShow = false;
		FacebookLeaderboardPannel.GetInstance ().HideWindow ();
    }

	public bool IsStageViewShow(){
		return stageViewShow;
	}


  
}
