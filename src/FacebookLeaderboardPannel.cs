using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook panel beside the stage description: friends' progress (a row per friend in the child
/// "grid") and, while signed out, the login offer (child "Login-Button"; tapping the panel asks
/// with message type 11, whose OK comes back as NotifyLoginButtonClicked). Shares are answered
/// here too; only a completed share or login grants anything.
/// </summary>
public class FacebookLeaderboardPannel : MonoBehaviour {

	private static FacebookLeaderboardPannel _instance;

	/// <summary>
	/// A friend row, with children "Name-Label" and "Score-Label" (UILabel).
	/// </summary>
	public GameObject itemPrefab;

	private UIGrid grid;
	private GameObject loginButton;

	// Friends by Facebook id: name, and score (the highest stage, as PostMyScoreToFacebook posts it).
	private Dictionary<string,string> friendNames = new Dictionary<string,string>();
	private Dictionary<string,int> friendScores = new Dictionary<string,int>();

	void Start () {
		_instance = this;

		grid = transform.Find("grid").GetComponent(typeof(UIGrid)) as UIGrid;
		loginButton = transform.Find("Login-Button").gameObject;

		HideWindow();
	}

	public static FacebookLeaderboardPannel GetInstance(){
		return _instance;
	}

	/// <summary>
	/// The only caller passes (false,false,0); nothing in src tells what the flags and the number
	/// choose, so they are not read.
	/// </summary>
	public void ShowWindow(bool flag1, bool flag2, int value)
	{
		gameObject.SetActive(true);
		loginButton.SetActive(!FB.IsLoggedIn);
		FB.RequestFriendScores(OnFriendScore);
		ConstructScoresLeaderBoard(UserManager.GetInstance().Stage);
	}

	public void HideWindow()
	{
		gameObject.SetActive(false);
	}

	void OnClick()
	{
		if(!FB.IsLoggedIn)
		{
			MessageWindow.GetInstance().ShowMessage("Facebook","Log in with Facebook to see how far your friends got.",MessageWindow.MESSAGE_WINDOW_FACEBOOK_LOGIN);
		}
	}

	public void NotifyLoginButtonClicked()
	{
		FB.LogIn(OnLogin);
	}

	void OnLogin(bool loggedIn)
	{
		if(!loggedIn)
		{
			return;
		}
		loginButton.SetActive(false);
		FB.RequestFriendScores(OnFriendScore);
		PostMyScoreToFacebook(StageManager.HighestStage);
	}

	void OnFriendScore(string fid, string friendName, int score)
	{
		friendNames[fid] = friendName;
		friendScores[fid] = score;
		UserProfileImageManager.GetInstance().LoadProfile(fid);
		ConstructScoresLeaderBoard(UserManager.GetInstance().Stage);
	}

	/// <summary>
	/// A completed share starts the free continue time.
	/// </summary>
	public void NotifyShareButtonClicked()
	{
		FB.Share("My progress: stage " + StageManager.HighestStage, OnShare);
	}

	void OnShare(bool shared)
	{
		if(!shared)
		{
			return;
		}
		ShareManager.GetInstance().StartFreeContinue();
	}

	/// <summary>
	/// The daily share: once a day, a completed share gives one life.
	/// </summary>
	public void NotifyShareDailyLife()
	{
		if(!ShareManager.GetInstance().IsShareReady)
		{
			return;
		}
		FB.Share("Daily life", OnShareDailyLife);
	}

	void OnShareDailyLife(bool shared)
	{
		if(!shared)
		{
			return;
		}
		ShareManager.GetInstance().UpdateShareTime();
		LifeManager.GetInstance().AddLife();
		MessageWindow.GetInstance().CloseDailyShareWindow();
	}

	public string GetFriendNameByFacebookId(string fid)
	{
		string friendName = null;
		friendNames.TryGetValue(fid, out friendName);
		return friendName;
	}

	/// <summary>
	/// One row for each friend who has reached the stage.
	/// </summary>
	public void ConstructScoresLeaderBoard(int stage)
	{
		int childCount = grid.transform.childCount;
		for(int i=0; i<childCount; ++i){
			Destroy(grid.transform.GetChild(i).gameObject);
		}
		grid.transform.DetachChildren();

		foreach(KeyValuePair<string,int> friend in friendScores)
		{
			if(friend.Value < stage)
			{
				continue;
			}
			GameObject item = Instantiate(itemPrefab);
			item.transform.parent = grid.transform;
			item.transform.localScale = new Vector3(1,1,1);
			UILabel nameLabel = item.transform.Find("Name-Label").GetComponent(typeof(UILabel)) as UILabel;
			UILabel scoreLabel = item.transform.Find("Score-Label").GetComponent(typeof(UILabel)) as UILabel;
			nameLabel.text = friendNames[friend.Key];
			scoreLabel.text = friend.Value.ToString();
		}
		grid.Reposition();
	}

	public void PostMyScoreToFacebook(int highestStage)
	{
		FB.PostScore(highestStage);
	}

	/// <summary>
	/// The board is rebuilt for the stage just finished.
	/// </summary>
	public void NotifyStageFinished(int stage)
	{
		ConstructScoresLeaderBoard(stage);
	}
}
