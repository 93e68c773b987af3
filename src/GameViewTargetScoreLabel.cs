/*
 * Each frame writes "Target score: " followed by StageManager's FullScore into its UILabel.
 */
using UnityEngine;

public class GameViewTargetScoreLabel : MonoBehaviour {
	private UILabel _label;

	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		_label.text = "Target score: " + StageManager.GetInstance().FullScore.ToString();
	}
}
