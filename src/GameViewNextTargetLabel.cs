/*
 * Fetches its UILabel in Start but sets no text on it.
 */
using UnityEngine;

public class GameViewNextTargetLabel : MonoBehaviour {
	private UILabel _label;

	void Start () {
		_label = transform.GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		
	}
}
