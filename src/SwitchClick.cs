using UnityEngine;

public class SwitchClick : MonoBehaviour {
	public int index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The index set in the inspector chooses which boost this switch toggles.
	/// </summary>
	void OnClick () {
		BoostPanel.GetInstance().NotifySwitchClick(index);
	}
}
