using UnityEngine;

/// <summary>
/// Music and sound switches, both on until switched off, kept in PlayerPrefs as 1 or 0.
/// </summary>
public class SettingManager {

	private static SettingManager _instance;

	private const string SE_ENABLE_RECORD = "SEEnableRecord";
	private const string BGM_ENABLE_RECORD = "BGMEnableRecord";

	public static SettingManager GetInstance(){
		if(_instance == null){
			_instance = new SettingManager();
		}
		return _instance;
	}

	public bool IsSEEnable(){
		return PlayerPrefs.GetInt(SE_ENABLE_RECORD, 1) == 1;
	}

	public bool IsBGMEnable(){
		return PlayerPrefs.GetInt(BGM_ENABLE_RECORD, 1) == 1;
	}

	public void SetSEEnable(bool enable){
		PlayerPrefs.SetInt(SE_ENABLE_RECORD, enable ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void SetBGMEnable(bool enable){
		PlayerPrefs.SetInt(BGM_ENABLE_RECORD, enable ? 1 : 0);
		PlayerPrefs.Save();
	}
}
