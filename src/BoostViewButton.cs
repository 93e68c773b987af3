using UnityEngine;

/// <summary>
/// Opens view 6 with no click sound.
/// </summary>
public class BoostViewButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		UIManager.GetInstance().ShowView(6);
	}
}
