using UnityEngine;

/// <summary>
/// The player's saved state: the chosen stage (from 1), the coins, the bought +2 and +5 minutes
/// and ad removal, and the score-mode high score and name. Each set is written to PlayerPrefs at
/// once.
/// </summary>
public class UserManager {

	private static UserManager _instance;

	private const string STAGE_RECORD = "UserStageRecord";
	private const string CORNS_RECORD = "CornsRecord";
	private const string PLUS_2_MIN_RECORD = "Plus2MinRecord";
	private const string PLUS_5_MIN_RECORD = "Plus5MinRecord";
	private const string AD_DISABLED_RECORD = "AdDisabledRecord";
	private const string HIGH_SCORE_RECORD = "HighScoreRecord";
	private const string USER_NAME_RECORD = "UserNameRecord";

	public static UserManager GetInstance(){
		if(_instance == null){
			_instance = new UserManager();
		}
		return _instance;
	}

	public int Stage{
		get{
			return PlayerPrefs.GetInt(STAGE_RECORD, 1);
		}
		set{
			PlayerPrefs.SetInt(STAGE_RECORD, value);
			PlayerPrefs.Save();
		}
	}

	public int Corns{
		get{
			return PlayerPrefs.GetInt(CORNS_RECORD, 0);
		}
	}

	public void AddCorns(int amount){
		PlayerPrefs.SetInt(CORNS_RECORD, Corns + amount);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Callers test Corns first; the balance still never goes below 0.
	/// </summary>
	public void UseCorns(int amount){
		int corns = Corns - amount;
		if(corns < 0){
			corns = 0;
		}
		PlayerPrefs.SetInt(CORNS_RECORD, corns);
		PlayerPrefs.Save();
	}

	public bool Plus2Min{
		get{
			return PlayerPrefs.GetInt(PLUS_2_MIN_RECORD, 0) == 1;
		}
		set{
			PlayerPrefs.SetInt(PLUS_2_MIN_RECORD, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public bool Plus5Min{
		get{
			return PlayerPrefs.GetInt(PLUS_5_MIN_RECORD, 0) == 1;
		}
		set{
			PlayerPrefs.SetInt(PLUS_5_MIN_RECORD, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public bool AdDisabled{
		get{
			return PlayerPrefs.GetInt(AD_DISABLED_RECORD, 0) == 1;
		}
		set{
			PlayerPrefs.SetInt(AD_DISABLED_RECORD, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public int GetHighScore(){
		return PlayerPrefs.GetInt(HIGH_SCORE_RECORD, 0);
	}

	public void SetNewHighScore(int score){
		PlayerPrefs.SetInt(HIGH_SCORE_RECORD, score);
		PlayerPrefs.Save();
	}

	public string GetUserName(){
		return PlayerPrefs.GetString(USER_NAME_RECORD, string.Empty);
	}

	public void SetUserName(string name){
		PlayerPrefs.SetString(USER_NAME_RECORD, name);
		PlayerPrefs.Save();
	}
}
