using UnityEngine;

/// <summary>
/// Opens view 6, the same as BoostViewButton.
/// </summary>
public class ChooseBoostButton : MonoBehaviour {
	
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
