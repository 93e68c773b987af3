using UnityEngine;

public class SplashView : MonoBehaviour {
	
	private static SplashView _instance;
	/// <summary>
	/// Looked up under this view at start; it throws if the child is missing.
	/// </summary>
	private GameObject facebookLoginButton;

	public static SplashView GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () 
	{
		_instance = this;

		facebookLoginButton=transform.Find("FacebookButton").gameObject;

	}
	
	// Update is called once per frame
	void Update () {

	}

}
