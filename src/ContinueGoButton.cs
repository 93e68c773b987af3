using UnityEngine;

public class ContinueGoButton : MonoBehaviour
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
		// Pressing this button hands the rest of the clear flow to the game view.
		GameView.GetInstance ().NotifyGameClearFinishExt ();
	}
	
	
}
