/*
 * Shows UserManager's stage as "Stage N" each frame, with a line break after "Stage" when
 * towLineFlag is set in the Inspector.
 */
using UnityEngine;

public class GameViewStageLabel : MonoBehaviour {
	public bool towLineFlag = false;
	private UILabel _label;
	
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	void Update () {
		if(towLineFlag){
			_label.text = "Stage\n" + UserManager.GetInstance().Stage.ToString();
		}else{
			_label.text = "Stage " + UserManager.GetInstance().Stage.ToString();
		}
	}
}
