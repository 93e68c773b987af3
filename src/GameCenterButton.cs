using UnityEngine;

/// <summary>
/// Shows the Game Center leaderboard.
/// </summary>
public class GameCenterButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		GameCenterConnection.GetInstance().ShowLeaderboard();
	}
}
