using UnityEngine;

/// <summary>
/// Closes the life purchase prompt with a click sound.
/// </summary>
public class PurchaseLifeClose : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseLifeClose();
	}
	
	
}
