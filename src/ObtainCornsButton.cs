using UnityEngine;

/// <summary>
/// Asks the in-app purchase connection to read product info.
/// </summary>
public class ObtainCornsButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		IAPConnection.GetInstance().ReadProductInfo();
	}
}
