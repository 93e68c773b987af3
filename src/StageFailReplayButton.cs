/*
 * Replays a failed stage at the cost of one life, or opens the life purchase window when none are
 * left.
 */
using UnityEngine;

public class StageFailReplayButton : MonoBehaviour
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
		if (LifeManager.GetInstance ().CurrentLives <= 0) {
			MessageWindow.GetInstance ().PurchaseLife ();
			return;
		}

		GameEngine.GetInstance ().GameDestroy ();
		MessageWindow.GetInstance ().StageFailedClose ();
		UIManager.GetInstance ().ShowView (2);
		// The life is taken only after view 2 is shown.
		LifeManager.GetInstance ().UseLife ();

	}
	
	
}
