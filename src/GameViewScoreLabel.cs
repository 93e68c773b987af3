/*
 * Copies GameView's raw Score into its UILabel every frame, with no counting animation.
 */
using UnityEngine;

public class GameViewScoreLabel : MonoBehaviour {
	private UILabel _label;
	
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		_label.text = string.Empty + GameView.GetInstance().Score.ToString();
	}
}
