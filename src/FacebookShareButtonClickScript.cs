using UnityEngine;

public class FacebookShareButtonClickScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sound first, then the leaderboard panel handles the share.
	/// </summary>
	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();

		FacebookLeaderboardPannel.GetInstance().NotifyShareButtonClicked();
	}

}
