/*
 * Plays the click sound and opens view 4 when this object is clicked.
 */
using UnityEngine;

public class AboutButton : MonoBehaviour {
	
	static int _score =  1000;
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		UIManager.GetInstance().ShowView(4);
	}
	
}
