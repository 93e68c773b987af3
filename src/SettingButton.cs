using UnityEngine;

/// <summary>
/// Plays the click sound, then opens the settings window.
/// </summary>
public class SettingButton : MonoBehaviour {

	// Use this for initialization
	private UISprite _targetSprite;
	void Start () {
		_targetSprite=this.GetComponent(typeof(UISprite)) as UISprite;	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().ShowSettingWindow();
	}
	
}
