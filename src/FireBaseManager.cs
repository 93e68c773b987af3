using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Sends the stage results and purchases to Firebase Analytics.
/// </summary>
public class FireBaseManager  {

	private static FireBaseManager _instance;

	private FireBaseManager(){

	}

	public static FireBaseManager GetInstance() {
		if (_instance == null) {
			_instance = new FireBaseManager();
		}
		
		return _instance;
	}

	public void AnalyticsLevelFinish(int stage)
	{
		FirebaseAnalytics.LogEvent("level_finish", "stage", stage);
	}

	public void AnalyticsLevelFail(int stage)
	{
		FirebaseAnalytics.LogEvent("level_fail", "stage", stage);
	}

	/// <summary>
	/// dollars is the price paid, the same number GameEngine.PurchaseCorns gives Umeng.GA.Pay.
	/// </summary>
	public void AnalyticsPurchaseFinish(int dollars)
	{
		FirebaseAnalytics.LogEvent("purchase_finish", "dollars", dollars);
	}
}
