using UnityEngine;

/// <summary>
/// Plays the game's sounds through SoundTool. Ids index the clip arrays set in the inspector;
/// channel 1, 2 or 3 picks effect channel SE, SE2 or SE3. The saved Settings switches are honoured on
/// every call.
/// </summary>
public class MusicManager : MonoBehaviour {

	private static MusicManager _instance;

	public AudioClip[] seClips;
	public AudioClip[] bgmClips;
	public AudioClip buttonClickClip;

	// Use this for initialization
	void Start () {
		_instance = this;
	}

	public static MusicManager GetInstance(){
		return _instance;
	}

	public void PlayButtonClickSound(){
		if(!SettingManager.GetInstance().IsSEEnable()){
			return;
		}
		SoundTool.PlaySoundSE(buttonClickClip, 100, 1, false);
	}

	public void PlaySE(int id, int volume = 100, int channel = 1){
		if(!SettingManager.GetInstance().IsSEEnable()){
			return;
		}
		switch(channel){
		case 1:
			SoundTool.PlaySoundSE(seClips[id], volume, 1, false);
			break;
		case 2:
			SoundTool.PlaySoundSE2(seClips[id], volume, 1, false);
			break;
		case 3:
			SoundTool.PlaySoundSE3(seClips[id], volume, 1, false);
			break;
		}
	}

	/// <summary>
	/// With music switched off the track still starts, at volume 0, so switching it on again
	/// (SetBGMVolume(36)) is heard.
	/// </summary>
	public void PlayBGM(int id, int volume){
		if(!SettingManager.GetInstance().IsBGMEnable()){
			volume = 0;
		}
		SoundTool.PlaySoundBGM(bgmClips[id], volume, 1, true);
	}

	public static void SetBGMVolume(int volume){
		SoundTool.setVolumeBGM(volume);
	}

	public static void SetSoundVolume(int volume){
		SoundTool.setVolumeSE(volume);
	}
}
