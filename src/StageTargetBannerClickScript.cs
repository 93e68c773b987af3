using UnityEngine;

/// <summary>
/// Closes the stage target banner when it is clicked.
/// </summary>
public class StageTargetBannerClickScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnClick(){
		MessageWindow.GetInstance().CloseStageTargetBanner();
	}
}
