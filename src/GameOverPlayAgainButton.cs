using UnityEngine;

public class GameOverPlayAgainButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Closes the dialog before switching to view 2.
	/// </summary>
	void OnClick() {
		MessageWindow.GetInstance().CloseDialog();
		
		UIManager.GetInstance().ShowView(2);

	}
}
