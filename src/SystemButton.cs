using UnityEngine;

/// <summary>
/// Pause button that opens the pause window and pauses the game.
/// </summary>
public class SystemButton : MonoBehaviour {
	
	void OnClick(){
		// dirty hack for stage replay confliction when stage complete or fail
		if ( GameEngine.GetInstance().GamePendingEnd() ){
			return;
		}
		
		PauseWindow.GetInstance().Show();
		GameEngine.GetInstance().GamePause();
		
	}
}
