using UnityEngine;

public class StageFailCloseButton : MonoBehaviour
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
		// Closing the fail window ends the stage the same way as leaving from pause.
		GameView.GetInstance().StageFailed();

	}
	
	
}
