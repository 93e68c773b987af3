using UnityEngine;

/// <summary>
/// Advances the saved stage by one and reloads its data before returning to view 1.
/// </summary>
public class StageNextButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// The stage must be bumped before ReInitStageData reads it back.
		UserManager.GetInstance().Stage+=1;
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		
		UIManager.GetInstance().ShowView(1);
	}
}
