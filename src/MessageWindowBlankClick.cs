using UnityEngine;

public class MessageWindowBlankClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// NGUI calls this when the object's collider is clicked; it only logs.
	/// </summary>
	void OnClick() {
		Debug.Log ("MessageWindowBlankClick  enter");
	}
}
