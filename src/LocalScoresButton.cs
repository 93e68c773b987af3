using UnityEngine;

/// <summary>
/// Rebuilds the local leaderboard when clicked.
/// </summary>
public class LocalScoresButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		
		LocalLeaderBoardPanel.GetInstance().ConstructLeaderBoard();
	}
}
