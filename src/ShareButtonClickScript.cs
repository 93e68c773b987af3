using UnityEngine;

public class ShareButtonClickScript : MonoBehaviour {
	public UILabel shareTimeLabel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The label is optional; refreshes the daily share countdown each frame.
		if(shareTimeLabel!=null){
			shareTimeLabel.text = ShareManager.GetInstance().GetLeftTimeString();

		}
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		ShareManager.GetInstance().ShareDailyLife();
	}

}
