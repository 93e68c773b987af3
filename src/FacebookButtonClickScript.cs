using UnityEngine;

public class FacebookButtonClickScript : MonoBehaviour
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

		// Plays the sound and takes no other action.
		MusicManager.GetInstance().PlayButtonClickSound();

	}
	
	
}
