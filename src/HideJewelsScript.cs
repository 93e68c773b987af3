using UnityEngine;

public class HideJewelsScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnPress(bool press){
		if (press) {
			// Jewels stay hidden while the press is held and reappear on release.
			GameEngine.GetInstance().HideAllJewels(true);
		} else {
			GameEngine.GetInstance().HideAllJewels(false);
		}
	}
		
}
