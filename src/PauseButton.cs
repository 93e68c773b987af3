/*
 * On click, plays the click sound and opens the pause window, but only while the timer runs and
 * there is no splash, pending end, moving view window, won stage or lost stage.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnClick (){
		Debug.Log("PauseButton  enter");
		
		if(GameEngine.GetInstance().Splashing){
			return ;
		}
		
		if(GameEngine.GetInstance().GamePendingEnd()){
			return ;
		}
		
		if(!GameEngine.GetInstance().GameTimePlaying()){
			return ;
		}
		
		if(GameEngine.GetInstance().IsViewWindowMoving()){
			return ;
		}
		
		if(StageManager.GetInstance().CheckVictory()){
			return;
		}else if(StageManager.GetInstance().CheckLose()){
			return;
		}
		
		MusicManager.GetInstance().PlayButtonClickSound();
		
		MessageWindow.GetInstance().ShowPauseWindow();
	}
}
