/*
 * Keeps a count of lives that refills by one every 60 minutes up to a maximum, and stores the
 * count, the maximum, the regen timestamp and an unlimited-lives flag in PlayerPrefs. ReadRecords
 * loads these at Start and on every resume from pause. It also credits the whole periods that
 * passed while the game was closed. Update adds lives while the game runs. Callers reach the
 * component through GetInstance, which returns null until Start has run.
 */
using UnityEngine;

public class LifeManager : MonoBehaviour {

	private static LifeManager _instance;
	private const int LIFE_GROW_TIME_MINUTE=60;
	private const string LAST_LIFE_TIME_RECORD="LastLifeTimeRecord";
	private const string LIFE_COUNT_RECORD="LifeCountRecord";
	private const string LIFE_MAX_COUNT_RECORD="LifeMaxCountRecord";
	private const string NO_LIFE_LIMIT_RECORD="NoLifeLimitRecord";

	private int maxLivesCount;
	private int currentLives;
	private int noLifeLimit;
	/// <summary>
	/// This is the start of the current regen period. It only matters while lives are below the
	/// maximum.
	/// </summary>
	private System.DateTime lastLifeTime;
	private System.DateTime currentTime;
	
	// Use this for initialization
	void Start () {
		_instance=this;
		ReadRecords();
	}
	void OnApplicationPause(bool pause) {
    	if(!pause){
			ReadRecords();
    	}else{
    	}
    }
	// Update is called once per frame
	void Update () {
		if(currentLives>=maxLivesCount){
			return;
		}else{
			currentTime=System.DateTime.Now;
			// The timer restarts from now rather than from the period boundary. Any time past 60
			// minutes that accumulates before this frame is dropped.
			if(currentTime.Subtract(lastLifeTime).TotalMinutes>=LIFE_GROW_TIME_MINUTE){
				currentLives+=1;
				lastLifeTime=currentTime;
				PlayerPrefs.SetInt(LIFE_COUNT_RECORD,currentLives);
				PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD,lastLifeTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
				PlayerPrefs.Save();
			}
		}
	}
	
	public static LifeManager GetInstance(){
			return _instance;
	}
	
	public void GetTimeUntilNextLife(out int m,out int s){
		if(currentLives>=maxLivesCount){
			m=s=0;
			return;
		}else{
			currentTime=System.DateTime.Now;
			// The remaining seconds are the full period minus the elapsed time. For example, 1000
			// s elapsed gives 3600-1000 = 2600, which splits into 43 min 20 s.
			s=LIFE_GROW_TIME_MINUTE*60-(int)(currentTime.Subtract(lastLifeTime).TotalSeconds);
			m=s/60;
			s=s%60;
		}
	}
	public string GetTimeUntilNextLife(){
		int m,s;
		if(currentLives>=maxLivesCount){
			return "Full";
		}else{
			currentTime=System.DateTime.Now;
			s=LIFE_GROW_TIME_MINUTE*60-(int)(currentTime.Subtract(lastLifeTime).TotalSeconds);
			m=s/60;
			return m.ToString("00")+":"+(s%60).ToString("00");
		}
	}
	public bool LifeFull{
		get{
			return currentLives>=maxLivesCount;
		}
	}
	
	public int CurrentLives{
		get{
			return currentLives;
		}
	}
	public int MaxLives{
		get{
			return maxLivesCount;
		}
	}
	public void ExpandMaxLivesTo(int newMaxLives){
		if(newMaxLives<=maxLivesCount){
			return;
		}
		if(currentLives==maxLivesCount){
			//when lives is full don't add the expanded part
			maxLivesCount=newMaxLives;
			currentLives=maxLivesCount;
		}else{
			// When lives are below the maximum, the added capacity is added to lives too. For
			// example, 3 of 5 expanded to 8 becomes 6 of 8.
			int delta=newMaxLives-maxLivesCount;
			maxLivesCount=newMaxLives;
			currentLives+=delta;
		}
		
		PlayerPrefs.SetInt(LIFE_COUNT_RECORD,currentLives);
		PlayerPrefs.SetInt(LIFE_MAX_COUNT_RECORD,maxLivesCount);
		PlayerPrefs.Save();
        SetLifeFullLocalNotification();
	}

	void SetLifeFullLocalNotification ()
	{
	}

	public void AddLife(){
		if(currentLives>=maxLivesCount){
			return;
		}
		Debug.Log("AddLife  enter  ========= ");
		currentLives+=1;
		PlayerPrefs.SetInt(LIFE_COUNT_RECORD,currentLives);
		PlayerPrefs.Save();
		
		SetLifeFullLocalNotification();
	}
	public void UseLife(){
		if(this.noLifeLimit==1){
			return ;
		}
		if(currentLives<=0){
			//no life
			return;
		}
		// Update does not run the timer while lives are full. Spending the first life therefore
		// starts the regen period now. Below the maximum the running period is left alone.
		if(currentLives==maxLivesCount){
			currentLives-=1;
			//record the start time
			SaveLastLifeTime();
		}else{
			currentLives-=1;
		}
		Debug.Log("UseLife  enter  ========= ");
		PlayerPrefs.SetInt(LIFE_COUNT_RECORD,currentLives);
		PlayerPrefs.Save();

		SetLifeFullLocalNotification();
	}
	void SaveLastLifeTime(){
		lastLifeTime=System.DateTime.Now;
		PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD,lastLifeTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
	public void ReadRecords(){
		// A missing or non-positive maximum is treated as a fresh install. That path writes the
		// defaults and returns.
		maxLivesCount=PlayerPrefs.GetInt(LIFE_MAX_COUNT_RECORD,0);
		if(maxLivesCount<=0){
			InitDefaultRecords();
			return;
		}
		currentLives=PlayerPrefs.GetInt(LIFE_COUNT_RECORD);
		// Clamps stored lives to max, then adds and keeps lives earned while the app was closed.
		if(currentLives>maxLivesCount){
			currentLives=maxLivesCount;
		}else if(currentLives<maxLivesCount){
			currentLives+=GetAndUpdateLifeGrowSinceLastGame();
			if(currentLives>maxLivesCount){
				currentLives=maxLivesCount;
			}
			PlayerPrefs.SetInt(LIFE_COUNT_RECORD,currentLives);
			PlayerPrefs.Save();
		}
		// The no-limit flag defaults to 0 when it has never been stored.
		noLifeLimit=PlayerPrefs.GetInt(NO_LIFE_LIMIT_RECORD,0);
	}
	
	public void EnableNoLifeLimit(){
		this.noLifeLimit=1;
		PlayerPrefs.SetInt(NO_LIFE_LIMIT_RECORD,noLifeLimit);
		PlayerPrefs.Save();
		currentLives=maxLivesCount;
	}
	
	/// <summary>
	/// This counts whole regen periods since the stored timestamp. It moves the timestamp forward
	/// by only those periods, so partial progress carries over. For example, 150 minutes gives 2
	/// lives, and the stored time moves forward 120 minutes, leaving 30 minutes toward the next
	/// life. It returns 0 when no timestamp was ever stored.
	/// </summary>
	private int GetAndUpdateLifeGrowSinceLastGame(){
		string lastLifeTimeString=PlayerPrefs.GetString(LAST_LIFE_TIME_RECORD,string.Empty);
		if(lastLifeTimeString.Equals(string.Empty)){
			return 0;
		}
		// The stored time is written and parsed with the invariant culture, so the saved text
		// reads back the same way under any device locale.
		lastLifeTime=System.DateTime.Parse(lastLifeTimeString,System.Globalization.CultureInfo.InvariantCulture);
		System.DateTime currentTime=System.DateTime.Now;
		System.TimeSpan ts=currentTime.Subtract(lastLifeTime);
		int minutes=(int)(ts.TotalMinutes);
		int growCount=minutes/LIFE_GROW_TIME_MINUTE;
		if(growCount>0){
			lastLifeTime=lastLifeTime.AddMinutes(growCount*LIFE_GROW_TIME_MINUTE);
			PlayerPrefs.SetString(LAST_LIFE_TIME_RECORD,lastLifeTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}
		return growCount;
	}
	
	private void InitDefaultRecords(){
		maxLivesCount=5;
		currentLives=maxLivesCount;
		PlayerPrefs.SetInt(LIFE_MAX_COUNT_RECORD,maxLivesCount);
		PlayerPrefs.SetInt(LIFE_COUNT_RECORD,currentLives);
		PlayerPrefs.Save();
	}

}
