using UnityEngine;

public class CloseDailySpinWindowButtonScript : MonoBehaviour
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

		// Only plays the sound; the spin window is not closed here.
		MusicManager.GetInstance ().PlayButtonClickSound ();
	}
}
