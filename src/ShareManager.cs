/*
 * Tracks two timers kept in PlayerPrefs: a daily share that becomes available again on a new
 * calendar day, and a 30-minute free-continue window that runs from its start time. Start
 * registers the instance and loads both saved times. Update then recomputes the ready flags and
 * countdown fields every frame, and the time-string getters format those fields for labels. A
 * missing or reset record uses a date in 2000, which reads as share ready and free continue over.
 */
using UnityEngine;
using System;
using System.Globalization;

public class ShareManager : MonoBehaviour {
	private static ShareManager _instance;
	/// <summary>
	/// In minutes: Update compares elapsed minutes to it and multiplies it by 60 for the seconds
	/// countdown.
	/// </summary>
	public const int FREE_CONTINUE_REWARD_TIME = 30;
	public const string DAILY_SHARE_TIME_PREFIX = "DailyShareTimePrefix";
	public const string FREE_CONTINUE_TIME_PREFIX = "FreeContinueTimePrefix";
	private bool isShareReady = false;
	private bool isFreeContinue = false;

	private DateTime shareTime;
	private DateTime freeContinueStartTime;
	
	/// <summary>
	/// Hours, minutes and seconds left until midnight while today's share is used; all zero when
	/// the share is ready.
	/// </summary>
	private int nextTimeH;
	private int nextTimeM;
	private int nextTimeS;

	/// <summary>
	/// Minutes and seconds left in the free-continue window; the hour stays zero.
	/// </summary>
	private int nextFREECTimeH;
	private int nextFREECTimeM;
	private int nextFREECTimeS;
	// Use this for initialization
	void Start () {
		_instance = this;
		ReadTimeRecord();
	}
	public bool IsShareReady{
		get{
			return isShareReady;
		}
	}
	public bool IsFreeContinue{
		get{
			return isFreeContinue;
		}
	}

	/// <summary>
	/// Pads each field to two digits, so 0, 24 and 50 become 00:24:50.
	/// </summary>
	public string GetFreeContinueTimeString(){
		return	( (string.Empty + nextFREECTimeH.ToString("00")) + ":"+ (string.Empty + nextFREECTimeM.ToString("00")) + ":"+ (string.Empty + nextFREECTimeS.ToString("00")));
	}
	public string GetLeftTimeString(){
		return	( (string.Empty + nextTimeH.ToString("00")) + ":"+ (string.Empty + nextTimeM.ToString("00")) + ":"+ (string.Empty + nextTimeS.ToString("00")));
	}
	
	/// <summary>
	/// Both saved times move to 2000, so on the next Update the share is ready and free continue
	/// has ended.
	/// </summary>
	public void ResetTimeRecord(){
		//set 2000 year
		shareTime = new DateTime(2000,1,1);
		freeContinueStartTime = new DateTime(2000,1,1);
		PlayerPrefs.SetString(DAILY_SHARE_TIME_PREFIX,shareTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetString(FREE_CONTINUE_TIME_PREFIX,freeContinueStartTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The saved strings come from the invariant-culture ToString calls; an absent key gives an
	/// empty string and the 2000 default.
	/// </summary>
	public void ReadTimeRecord(){
		string time = null;;
		time = PlayerPrefs.GetString(DAILY_SHARE_TIME_PREFIX,string.Empty);

		if(time.Equals(string.Empty)){
			//set 2000 year
			shareTime = new DateTime(2000,1,1);
		}else{
			// Parsed with the invariant culture that ToString used when saving.
			shareTime = DateTime.Parse(time,CultureInfo.InvariantCulture);
		}

		time = PlayerPrefs.GetString(FREE_CONTINUE_TIME_PREFIX,string.Empty);
		if(time.Equals(string.Empty)){
			//set 2000 year
			freeContinueStartTime = new DateTime(2000,1,1);
		}else{
			freeContinueStartTime = DateTime.Parse(time,CultureInfo.InvariantCulture);
		}
	}


	/// <summary>
	/// Sets the flag and a full 30:00 countdown right away, so labels are correct before the next
	/// Update recomputes them.
	/// </summary>
	public void StartFreeContinue(){//reback from free continue, counting relief time

		freeContinueStartTime = DateTime.Now;
		PlayerPrefs.SetString(FREE_CONTINUE_TIME_PREFIX,freeContinueStartTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
		isFreeContinue = true;

		nextFREECTimeH = 0;
		nextFREECTimeM = FREE_CONTINUE_REWARD_TIME;
		nextFREECTimeS = 0;
	}



	/// <summary>
	/// Saving the current time as the share time makes Update treat the share as used until
	/// midnight.
	/// </summary>
	public void UpdateShareTime(){
		DateTime timeNow = DateTime.Now;
		shareTime = timeNow;
		PlayerPrefs.SetString(DAILY_SHARE_TIME_PREFIX,shareTime.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
		if((timeNow.Year== shareTime.Year)&&(timeNow.Month==shareTime.Month)&&(timeNow.Day==shareTime.Day)){

			isShareReady = false;
			nextTimeH =0;
			nextTimeM = 0;
			nextTimeS = 0;
		}else{
			isShareReady = true;
			nextTimeH = 23-timeNow.Hour;
			nextTimeM = 59- timeNow.Minute;
			nextTimeS = 60-timeNow.Second;
		}
	}
	public static ShareManager GetInstance(){
		return _instance;
	}

	public void ShareDailyLife(){
		//share to facebook use facebook login panel 
		FacebookLeaderboardPannel.GetInstance().NotifyShareDailyLife();

	}


	// Update is called once per frame
	void Update () {
		DateTime timeNow = DateTime.Now;
		if((timeNow.Year== shareTime.Year)&&(timeNow.Month==shareTime.Month)&&(timeNow.Day==shareTime.Day)){
			//not ready
			isShareReady = false;
			// Time left until midnight, for example 14:20:10 gives 09:39:50 and 14:20:00 gives 09:40:00.
			int left = 24*3600-(int)timeNow.TimeOfDay.TotalSeconds;
			nextTimeH = left/3600;
			nextTimeM = left/60%60;
			nextTimeS = left%60;
		}else{
			isShareReady = true;
			nextTimeH =0;
			nextTimeM = 0;
			nextTimeS = 0;
		}

		//reset TimeCounter
		TimeSpan gap = timeNow.Subtract(freeContinueStartTime);
		if(gap.TotalMinutes >=FREE_CONTINUE_REWARD_TIME){
			//stop free continue
			isFreeContinue = false;
		}else{
			isFreeContinue = true;
			nextFREECTimeH = 0;
			// Counts down within the 30 minutes; at 5 minutes 10 seconds elapsed it shows 24:50, at 5
			// minutes 25:00.
			int left = FREE_CONTINUE_REWARD_TIME*60-(int)gap.TotalSeconds;
			nextFREECTimeM = left/60;
			nextFREECTimeS = left%60;
		}
	}



}
