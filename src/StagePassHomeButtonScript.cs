using UnityEngine;

/// <summary>
/// Closes the stage windows and returns to view 1.
/// </summary>
public class StagePassHomeButtonScript : MonoBehaviour {
	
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
		UIManager.GetInstance().ShowView(1);	
	}
}
