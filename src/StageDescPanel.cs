using UnityEngine;

public class StageDescPanel : MonoBehaviour
{
	// Declare object to hold Manager so we can access it later.
	private static StageDescPanel _instance;

	
	/// <summary>
	/// Star sprites assigned in the inspector.
	/// </summary>
	public UISprite _star1;
	public UISprite _star2;
	public UISprite _star3;



	// Use this for initialization
	void Start ()
	{
		// The static instance is set only in Start, so GetInstance returns null before Start runs.
		_instance = this;
		
		Debug.Log("StageDescPanel   Start   enter !!!!!!!!!!!!!!!!!!!!!!!!!!");
	}

	// Update is called once per frame
	void Update ()
	{
		

	}

	public static StageDescPanel GetInstance ()
	{
		return _instance;
	}

	/// <summary>
	/// Empty body; calling this has no effect.
	/// </summary>
	public void PanelPreload(){
	}
}
