using UnityEngine;

public class FreeCoinsButtonClickScript : MonoBehaviour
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

		// Opens the free coins window after the click sound.
		MessageWindow.GetInstance().ShowFreeCoinsWindow();
		
	}

}
