/*
 * Toggles either background music or sound effects, chosen by _forMusic, and shows the state
 * through the sprite name: SettingCheckBg3 means on and SettingCheckBg2 means off. Start reads the
 * saved setting, and each click flips the saved flag, the sprite and the MusicManager volume
 * together.
 */
using UnityEngine;

public class MuteButtonClick : MonoBehaviour {
	
	public bool _forMusic = false;
	
	UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		_sprite = transform.GetComponent(typeof(UISprite)) as UISprite;
		
		if ( _forMusic ) {
			if ( SettingManager.GetInstance().IsBGMEnable() ) {
				_sprite.spriteName = "SettingCheckBg3";
			}else{
				_sprite.spriteName = "SettingCheckBg2";
			}
		}else{
			if ( SettingManager.GetInstance().IsSEEnable() ) {
				_sprite.spriteName = "SettingCheckBg3";
			}else{
				_sprite.spriteName = "SettingCheckBg2";
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		MusicManager.GetInstance().PlayButtonClickSound();
		
		if ( _forMusic ) {
			// The current sprite name, not the saved setting, decides which way the toggle goes,
			// so the two must stay in step.
			if ( _sprite.spriteName.Equals("SettingCheckBg3") ) {
				SettingManager.GetInstance().SetBGMEnable(false);
				_sprite.spriteName = "SettingCheckBg2";
				
				MusicManager.SetBGMVolume(0);
				
				
			}else{
				SettingManager.GetInstance().SetBGMEnable(true);
				_sprite.spriteName = "SettingCheckBg3";
				
				// Enabling always restores a fixed volume of 36, not any earlier level.
				MusicManager.SetBGMVolume(36);
			}
		}else{
			if ( _sprite.spriteName.Equals("SettingCheckBg3") ) {
				SettingManager.GetInstance().SetSEEnable(false);
				_sprite.spriteName = "SettingCheckBg2";
				
				MusicManager.SetSoundVolume(0);
				
			}else{
				SettingManager.GetInstance().SetSEEnable(true);
				_sprite.spriteName = "SettingCheckBg3";
				
				// Sound effects are set back to the same fixed volume of 36.
				MusicManager.SetSoundVolume(36);
			}
		}
	}
	
	/// <summary>
	/// Shrinks the sprite from 75 to 68 while it is pressed; both sizes override any scale set in
	/// the editor.
	/// </summary>
	void OnPress(bool pressed){
		
		if ( pressed ) {
			_sprite.transform.localScale = new Vector3(68,68,1);
		}else{
			_sprite.transform.localScale = new Vector3(75, 75, 1);
		}
	}
}
