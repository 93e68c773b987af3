/*
 * On click, plays the button sound and closes the daily share window.
 */
using UnityEngine;

public class CloseDailyShareButton : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
	
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseDailyShareWindow();
	}

}
