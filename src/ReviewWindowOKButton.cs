/*
 * On click, grants 5000 coins, logs the bonus, saves the review reward flag, closes the review
 * window and opens the store page.
 */
using UnityEngine;

public class ReviewWindowOKButton : MonoBehaviour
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
		MusicManager.GetInstance ().PlayButtonClickSound ();


		UserManager.GetInstance().AddCorns(5000);
		Umeng.GA.Bonus (5000, Umeng.GA.BonusSource.Source5);

		UserRewardManager.GetInstance().ReviewRewarded=true;

		MessageWindow.GetInstance().CloseReviewWindow();


		Application.OpenURL("market://details?id=com.example.gemquesthero");

	}
	
	
}
