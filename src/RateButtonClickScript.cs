using UnityEngine;

public class RateButtonClickScript : MonoBehaviour
{

	public UILabel rewardLabel;
	public UISprite rewardSprite;

	UISprite _sprite;


	// Use this for initialization
	void Start ()
	{
		_sprite = GetComponent (typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Checks the review flag every frame, but nothing is done with the result.
		if (UserRewardManager.GetInstance ().ReviewRewarded) {
		}
	}

	void OnClick ()
	{

		MusicManager.GetInstance().PlayButtonClickSound();

		// Marks the review as done without giving any coins.
		UserRewardManager.GetInstance().ReviewRewarded=true;
	
	}

}
