using UnityEngine;

/// <summary>
/// Shows the stage's remaining moves, reread every frame.
/// </summary>
public class StageMovesLabel : MonoBehaviour {
	
	UILabel _label;
	
	// Use this for initialization
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		_label.text = StageManager.GetInstance().StageMoves.ToString();
	}
}
