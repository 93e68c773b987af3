using UnityEngine;

public class ContinueBackButton : MonoBehaviour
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

		// Sends the player back to view 1 without any other cleanup.
		UIManager.GetInstance().ShowView (1);
	}

	
}
