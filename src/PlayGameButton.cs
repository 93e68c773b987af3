/*
 * Starts the current stage from the description window, or offers to buy a life when none remain.
 */
using UnityEngine;

public class PlayGameButton : MonoBehaviour {

	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// Zero or negative lives block play and open the purchase window.
		if ( LifeManager.GetInstance().CurrentLives <= 0 ) {
			
			MessageWindow.GetInstance().PurchaseLife();
			
		}else {
			MessageWindow.GetInstance().CloseStageDescWindow();
			StageManager.GetInstance().GotoStage(UserManager.GetInstance().Stage);
			UIManager.GetInstance().ShowView(2);
		}
	}
}
