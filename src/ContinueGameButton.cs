/*
 * Continues play from the menu and charges 500 corns unless a free continue is active.
 */
using UnityEngine;

public class ContinueGameButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		// With no stage reached yet, view 1 opens without any charge.
		if ( StageManager.HighestStage <= 0 ) {
			
			MusicManager.GetInstance().PlayButtonClickSound();
			UIManager.GetInstance().ShowView(1);
			
		}else{
			// Without a free continue and with fewer than 500 corns, the purchase window opens
			// instead; otherwise the 500 are spent and logged before view 1 opens.
			if ( !ShareManager.GetInstance().IsFreeContinue && UserManager.GetInstance().Corns < 500) {
				MusicManager.GetInstance().PlayButtonClickSound();
				
				MessageWindow.GetInstance().PurchaseGoldCorns();
				
			}else{
				if ( !ShareManager.GetInstance().IsFreeContinue ) {
					UserManager.GetInstance().UseCorns(500);
					Umeng.GA.Use("Continue", 1, 500);
				}
				
				
				MusicManager.GetInstance().PlaySE(19, 100, 2);
				UIManager.GetInstance().ShowView(1);
			}
			
		}
	}
}
