using UnityEngine;

public class ReviewWindowLaterButton : MonoBehaviour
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

		// Closes without setting the reward flag, so the prompt can appear again.
		MessageWindow.GetInstance().CloseReviewWindow();
		MusicManager.GetInstance ().PlayButtonClickSound ();
		
	}
	
	
}
