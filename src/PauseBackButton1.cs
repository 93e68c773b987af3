using UnityEngine;

public class PauseBackButton1 : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnClick (){
		// Closes the pause window and destroys the game before the view changes, and switches the music to BGM 3.
		MessageWindow.GetInstance().ClosePauseWindow();
		GameEngine.GetInstance().GameDestroy();
		GameView.GetInstance().BackMainMenuEx();
		MusicManager.GetInstance().PlayBGM(3,100);
	}
}
