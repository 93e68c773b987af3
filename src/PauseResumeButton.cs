using UnityEngine;

public class PauseResumeButton : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnClick ()
	{
		// Closes the pause window only; resuming the game is not done here.
		MessageWindow.GetInstance ().ClosePauseWindow ();
		MusicManager.GetInstance ().PlayButtonClickSound ();
	
	}
}
