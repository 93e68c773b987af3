using UnityEngine;

public class PauseBackButton1 : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnClick (){
		// Destroys the game before the view changes, and switches the music to BGM 3.
		GameEngine.GetInstance().GameDestroy();
		GameView.GetInstance().BackMainMenuEx();
		MusicManager.GetInstance().PlayBGM(3,100);
	}
}
