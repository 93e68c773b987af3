/*
 * Drives one stage button on the map. It reads its stage number from the object name and hides
 * itself when the stage is locked. On click it selects that stage and opens the stage description
 * window.
 */
using UnityEngine;

public class StageClickScript : MonoBehaviour {

	private int _stage = 1;
	private UISprite _sprite;
	private UILabel _label;
	private bool _locked = true;
	private int _stars;
	
	// Use this for initialization
	void Start () {
		// The number must start at the name's sixth character, so "Stage12" gives 12; any other
		// form makes int.Parse throw.
		_stage = int.Parse(gameObject.name.Substring(5));
		_label = transform.Find("stageLabel").GetComponent(typeof(UILabel)) as UILabel;
		_sprite = transform.Find("stageBg").GetComponent(typeof(UISprite)) as UISprite;
		_label.text = _stage.ToString();
		_label.effectStyle = UILabel.Effect.None;
		
		UpdateStatus();
	}
	
	/// <summary>
	/// Public so callers can refresh the button after progress changes. Locked stages are made
	/// fully transparent rather than disabled.
	/// </summary>
	public void UpdateStatus(){
		_locked = StageManager.StageLocked(_stage);
		_stars = StageManager.StageStars(_stage);
		
		if(_locked){
			_sprite.spriteName = "StageOff";
			_sprite.alpha = 0f;
			_label.alpha = 0f;
		}
		else{
			_sprite.spriteName = "StageOn";
			_label.alpha = 1f;
			_sprite.alpha = 1f;
		}
		
		_sprite.MarkAsChanged();
	}
	
	
	void OnClick(){
		// Locked buttons are invisible but can still be clicked, so this check blocks them.
		if(_locked) return;
		
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// ReInitStageData reads the stored stage back, so the stage must be stored first.
		UserManager.GetInstance().Stage = _stage;
		StageManager.GetInstance().GotoStage(_stage);
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		
		MessageWindow.GetInstance().ShowStageDescWindow();
	}
	
	void OnPress(bool pressed){
		if(_locked) return;
		
		if ( pressed ) {
			_sprite.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
		}else{
			_sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}

}
