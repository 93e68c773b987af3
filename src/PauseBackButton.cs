/*
 * On click, plays the button sound and reports the stage as failed.
 */
using UnityEngine;

public class PauseBackButton : MonoBehaviour
{
	void OnClick ()
	{
		MusicManager.GetInstance ().PlayButtonClickSound ();		
		GameView.GetInstance ().StageFailed ();
	}
}
