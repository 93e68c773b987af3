/*
 * On click, plays the sound, hides the message window, then acts on the window's Type; types
 * without a case only hide the window.
 */
using UnityEngine;

public class MessageOKButton : MonoBehaviour 
{
	void OnClick()
	{
		Debug.Log("MessageOKButton  enter");
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().Hide();
		// Type is read after Hide, so Hide must keep it. Type 9 reopens the window as type 10, so
		// a second OK on that prompt resets stage records and returns to view 1.
		switch(MessageWindow.GetInstance().Type){
		case 1:
			UIManager.GetInstance().ShowView(2);
			break;
		case 2:
			UIManager.GetInstance().ShowView(5);
			break;
		case 5:
			MessageWindow.GetInstance().PurchaseGoldCorns();
			break;
		case 6:
			//open rate link
			Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=APP_STORE_ID");
			break;
		case 8:
			Application.Quit();
			break;
		case 9:
			MessageWindow.GetInstance().ShowMessage("New Game","You will start from level 1, are your sure?",10);
			break;
		case 10:
			StageManager.GetInstance().ResetStageRecords();
			MapPanel.GetInstance().UpdateAllStageStatus();
			MessageWindow.GetInstance().CloseStageDescWindow();
			UIManager.GetInstance().ShowView(1);
			break;
		case 11:
			FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
			break;
		}

	}
}
