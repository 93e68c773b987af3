/*
 * Each frame shows "Stage " plus GameView's stage plus one, and hides the sibling
 * LevelComplete-Label when the text reads "Stage 1", as it does after GameStart sets stage 0.
 */
using UnityEngine;

public class GameViewNextStageLabel : MonoBehaviour {
	private UILabel _label;
	private UILabel _stageCompleteLabel;
	
	void Start () {
		_label = transform.GetComponent(typeof(UILabel)) as UILabel;
		_stageCompleteLabel = transform.parent.Find("LevelComplete-Label").GetComponent(typeof(UILabel)) as UILabel;
	}

	void Update () {
		_label.text = "Stage " + (GameView.GetInstance().Stage+1).ToString();
		if(_label.text.Equals("Stage 1")){
			_stageCompleteLabel.alpha = 0;
		}else{
			_stageCompleteLabel.alpha = 1;
		}
	}
}
