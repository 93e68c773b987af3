/*
 * Clicking this object resumes the game through GameView.GameResume, as the continue button does.
 */
using UnityEngine;

public class PausePanelClick : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnClick (){
		GameView.GetInstance().GameResume();
	}
}
