using UnityEngine;

/// <summary>
/// Reloads the current stage's data and returns to view 1.
/// </summary>
public class StageReplayButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		UIManager.GetInstance().ShowView(1);
	}
}
