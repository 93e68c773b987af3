/*
 * Continues a failed stage for 120 coins, resuming the game and adding 60 seconds.
 */
using UnityEngine;

public class StageFailPlayOnButton : MonoBehaviour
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

		// With under 120 coins, only the purchase window opens; no sound plays and nothing is
		// charged.
		if (UserManager.GetInstance().Corns < 120) {

			MessageWindow.GetInstance().PurchaseGoldCorns();
			return;
		}
	
		MusicManager.GetInstance().PlaySE(19,100,2);

		MessageWindow.GetInstance().StageFailedClose();
		GameEngine.GetInstance ().GameResume ();
		GameEngine.GetInstance ().AddTime (60f);
		
		UserManager.GetInstance ().UseCorns (120);
		
		GameEngine.GetInstance ().CheckViewWindowMoving ();
		GameEngine.GetInstance ().NotifyGamePlayOn ();

	}
	
	
}
