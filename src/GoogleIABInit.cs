using UnityEngine;

/// <summary>
/// Starts the Google Play billing plugin when this object starts. Supported/unsupported results
/// come back through GoogleIABManager events, handled in MyGoogleIABEventListener.
/// </summary>
public class GoogleIABInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("GoogleIABEventListener  start  call query items");
		GoogleIAB.init ("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
