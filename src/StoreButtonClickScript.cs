using UnityEngine;

public class StoreButtonClickScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnClick () {

		MusicManager.GetInstance().PlayButtonClickSound();

		// Opens the coin purchase window.
		MessageWindow.GetInstance().PurchaseGoldCorns();
		
	}
	
	
}
