using UnityEngine;
using GameCenter;

/// <summary>
/// Game Center leaderboard; the player is signed in first where not signed in.
/// </summary>
public class GameCenterConnection  {

	private static GameCenterConnection _instance;

	private GameCenterConnection(){

	}

	public static GameCenterConnection GetInstance() {
		if (_instance == null) {
			_instance = new GameCenterConnection();
		}
		
		return _instance;
	}

	public void ShowLeaderboard()
	{
		if(GameCenterService.IsSignedIn)
		{
			GameCenterService.ShowLeaderboard();
			return;
		}
		GameCenterService.SignIn(OnSignIn);
	}

	/// <summary>
	/// A refused sign-in shows nothing.
	/// </summary>
	void OnSignIn(bool signedIn)
	{
		if(signedIn)
		{
			GameCenterService.ShowLeaderboard();
		}
	}
}
