/*
 * Restarts the current stage from the pause window, charging 500 coins unless a free continue is
 * available.
 */
using UnityEngine;

public class PauseRestartButton : MonoBehaviour
{
	void OnClick ()
	{
		// Without a free continue and with under 500 coins, this opens the coin purchase window
		// and restarts nothing.
		if (!ShareManager.GetInstance().IsFreeContinue  && UserManager.GetInstance().Corns < 500){
			MusicManager.GetInstance().PlayButtonClickSound();
			MessageWindow.GetInstance().PurchaseGoldCorns();

			return;
		}


		MessageWindow.GetInstance().ClosePauseWindow();
		MessageWindow.GetInstance().StageFailedClose();

		MusicManager.GetInstance().PlaySE(19, 100, 2);

		if (!ShareManager.GetInstance().IsFreeContinue) {
			UserManager.GetInstance ().UseCorns (500);
			Umeng.GA.Use ("Continue", 1, 500);
		}
		
		GameEngine.GetInstance ().GameDestroy ();
		StageManager.GetInstance ().ReInitStageData (UserManager.GetInstance ().Stage);
		UIManager.GetInstance ().ShowView (2);


		AdBannerManager.GetInstance().ShowInterstitialAD();
	}
}
