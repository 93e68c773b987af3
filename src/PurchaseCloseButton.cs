using UnityEngine;


public class PurchaseCloseButton : MonoBehaviour {

	public PurchaseCloseButton()
	{
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the click sound, then lets MessageWindow close the purchase window.
	/// </summary>
	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();

		MessageWindow.GetInstance().PurchaseClose();
	}
}
