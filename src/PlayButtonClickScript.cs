using UnityEngine;

public class PlayButtonClickScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnClick () {

		MusicManager.GetInstance().PlayButtonClickSound();


		// With no progress it goes straight to view 1; otherwise the player is first warned that
		// progress will be lost.
		if (StageManager.HighestStage<= 0) {

			UIManager.GetInstance ().ShowView (1);
		} else {
			MessageWindow.GetInstance ().ShowMessage ("New Game", "This will lost your record, go on?", 9);
		}

		
	}

}
