using UnityEngine;

public class BombButton : MonoBehaviour {
	
	public BombButton()
	{
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Arms the bomb and disables button 1 so it cannot be pressed twice.
	/// </summary>
	void OnClick() {
		GameEngine.GetInstance().BombPressed = true;
		
		GameEngine.GetInstance().EnableButton(1,false);
	}
}
