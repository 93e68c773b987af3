/*
 * Clicking resumes the game through GameView.GameResume, which acts only while GameView is paused.
 */
using UnityEngine;

public class PauseContinueButton : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnClick (){
		GameView.GetInstance().GameResume();
	}
}
