/*
 * Shows GameEngine's current ScoreFactor as "x N", refreshed every frame.
 */
using UnityEngine;

public class ScoreFactorLabel : MonoBehaviour {
	private UILabel _label;

	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		_label.text = "x " + GameEngine.GetInstance().ScoreFactor.ToString();
	}
}
