/*
 * Rewrites its UILabel every frame as "Combo " followed by the ComboManager's current combo count.
 */
using UnityEngine;

public class GameViewComboLabel : MonoBehaviour {
	private UILabel _label;
	
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		_label.text = "Combo " + ComboManager.GetInstance().GetCombo().ToString();
	}
}
