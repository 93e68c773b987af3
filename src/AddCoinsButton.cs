using UnityEngine;

public class AddCoinsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the coin purchase flow without a click sound.
	/// </summary>
	void OnClick () {
		MessageWindow.GetInstance().PurchaseGoldCorns();
	}

}
