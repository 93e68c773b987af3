/*
 * On click, plays the button sound, then opens the daily share window.
 */
using UnityEngine;

public class DailyShareButton : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		//now pop up window
		MessageWindow.GetInstance().ShowDailyShareWindow();
	}
	
}
