/*
 * Stores two one-time reward flags in PlayerPrefs as 0 or 1 integers and saves after each write,
 * so they persist between runs.
 */
using UnityEngine;

public class UserRewardManager : MonoBehaviour
{
	private static UserRewardManager _instance;

	private const string FACEBOOK_LOGIN_REWARD_RECORD = "FacebookLoginRewardRecord";
	private const string REVIEW_REWARD_RECORD = "ReviewRewardRecord";
	private const string APP_VERTION_RECORD="AppVersionRecord";


	void Start ()
	{
		// Overwrites the stored app version string on every start.
		PlayerPrefs.SetString (APP_VERTION_RECORD, "1.0.0");
		PlayerPrefs.Save ();
		
		_instance = this;
	}


	public static UserRewardManager GetInstance ()
	{
		return _instance;
	}

	public bool ReviewRewarded {
		get {
			// A missing key reads as 0, so the flag starts out false.
			int stored = PlayerPrefs.GetInt (REVIEW_REWARD_RECORD, 0);
			return stored == 1;
		} 
		set {
			PlayerPrefs.SetInt (REVIEW_REWARD_RECORD, value == false ? 0 : 1);
			PlayerPrefs.Save ();
		}
	}

	public bool FacebookLoginRewarded {
		get {
			int stored = PlayerPrefs.GetInt (FACEBOOK_LOGIN_REWARD_RECORD, 0);
			return stored == 1;
		} 
		set {
			PlayerPrefs.SetInt (FACEBOOK_LOGIN_REWARD_RECORD, value == false ? 0 : 1);
			PlayerPrefs.Save ();
		}
	}
	
	
}
