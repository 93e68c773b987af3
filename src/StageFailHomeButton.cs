using UnityEngine;

public class StageFailHomeButton : MonoBehaviour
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
		
		// The game is destroyed before the window closes and view 1 is shown.
		GameEngine.GetInstance ().GameDestroy ();
		MessageWindow.GetInstance().StageFailedClose();
	
		UIManager.GetInstance().ShowView(1);
		// A life is spent on going home after a failure.
		LifeManager.GetInstance().UseLife();
	}
}
