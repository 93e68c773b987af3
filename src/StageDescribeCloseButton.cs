using UnityEngine;

/// <summary>
/// Closes the stage description window and hides the leaderboard.
/// </summary>
public class StageDescribeCloseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseStageDescWindow();
		FacebookLeaderboardPannel.GetInstance().HideWindow();
	}
}
