using UnityEngine;

public class CloseMiiWindowButtonScript : MonoBehaviour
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


		// Closes the free coins window after playing the click sound.
		MessageWindow.GetInstance().CloseFreeCoinsWindow();
		
	}
	
	
}
