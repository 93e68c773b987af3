/*
 * Plays audio through four single-source channels, one for music and three for effects, each an
 * AudioSource added to the GameObject holding the scene's AudioListener. Each Play method scales
 * the volume by the global soundVolume, finds or creates the listener, and creates its channel's
 * source on first use. After that it reuses the source, so a new clip on a channel replaces the
 * one playing. Volumes run from 0 to 100 and are divided by 100 for Unity. The setVolume and Stop
 * methods act only on the music channel and the first effect channel.
 */
using UnityEngine;

public static class SoundTool
{
	/// <summary>
	/// Global multiplier applied once at the start of each Play call; changing it does not affect
	/// sources already playing.
	/// </summary>
	public static float soundVolume
	{
		get
		{
			return mGlobalVolume;
		}
		set
		{
			if (mGlobalVolume != value)
			{
				mGlobalVolume = value;
			}
		}
	}

	private static AudioListener mListener;
	private static float mGlobalVolume = 1f;

	private static AudioSource sourceBGM; 
	private static AudioSource sourceSE;  
	private static AudioSource sourceSE2;  
	private static AudioSource sourceSE3;  
	private static float _seVolume;
	private static float _bgmVolume;
	/// <summary>
	/// Returns null when the clip is null, the scaled volume is negative, or no camera exists to
	/// hold a listener. Unlike the effect channels, a zero volume still plays, silently.
	/// </summary>
	public static AudioSource PlaySoundBGM(AudioClip clip, float volume, float pitch, bool loop)
	{
		
		volume *= soundVolume;
		if (clip != null && volume >= 0f)
		{
			// Prefers any existing listener; otherwise adds one to the main camera, or failing
			// that to any camera.
			if (mListener == null)//なかったら
			{
				mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
				
				if (mListener == null)
				{
					Camera cam = Camera.main;
					if (cam == null) cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
					if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
				}
			}

			
			if (mListener != null)
			{

				if (sourceBGM == null)//一つだけ
				{

					sourceBGM = mListener.gameObject.AddComponent<AudioSource>();
				}

				sourceBGM.pitch = pitch;
				if(loop){
					sourceBGM.loop =true;
				}else{
					sourceBGM.loop = false;
				}
				sourceBGM.clip = clip;
				// For example, volume 80 with soundVolume 1 gives 0.8.
				sourceBGM.volume = volume/100;
				sourceBGM.Play();
				return sourceBGM;
				
			}
		}
		return null;
	}

	public static AudioSource PlaySoundSE3(AudioClip clip, float volume, float pitch, bool loop)
	{
		
		volume *= soundVolume;

		// The scaled volume must exceed 0.01, so with soundVolume 0 nothing plays and null is
		// returned.
		if (clip != null && volume > 0.01f)
		{

			if (mListener == null)//なかったら
			{
				mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
				
				if (mListener == null)
				{
					Camera cam = Camera.main;
					if (cam == null) cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
					if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
				}
			}

			
			if (mListener != null)
			{

				if (sourceSE3 == null)//一つだけ
				{
					
					sourceSE3 = mListener.gameObject.AddComponent<AudioSource>();
				}


				sourceSE3.pitch = pitch;
				sourceSE3.loop = false;
				sourceSE3.clip = clip;
				sourceSE3.volume = volume/100;
				sourceSE3.Play();
				return sourceSE3;
				
			}
		}
		return null;
	}
	public static AudioSource PlaySoundSE2(AudioClip clip, float volume, float pitch, bool loop)
	{
		
		volume *= soundVolume;

		if (clip != null && volume > 0.01f)
		{

			if (mListener == null)//なかったら
			{
				mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
				
				if (mListener == null)
				{
					Camera cam = Camera.main;
					if (cam == null) cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
					if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
				}
			}

			
			if (mListener != null)
			{

				if (sourceSE2 == null)//一つだけ
				{
					
					sourceSE2 = mListener.gameObject.AddComponent<AudioSource>();
				}


				sourceSE2.pitch = pitch;
				sourceSE2.loop = false;
				sourceSE2.clip = clip;
				sourceSE2.volume = volume/100;
				sourceSE2.Play();
				return sourceSE2;
				
			}
		}
		return null;
	}

	public static AudioSource PlaySoundSE(AudioClip clip, float volume, float pitch, bool loop)
	{
		
		volume *= soundVolume;

		if (clip != null && volume > 0.01f)
		{

			if (mListener == null)//なかったら
			{
				mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
				
				if (mListener == null)
				{
					Camera cam = Camera.main;
					if (cam == null) cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
					if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
				}
			}

			
			if (mListener != null)
			{

				if (sourceSE == null)//一つだけ
				{
					
					sourceSE = mListener.gameObject.AddComponent<AudioSource>();
				}


				sourceSE.pitch = pitch;
				sourceSE.loop = false;
				sourceSE.clip = clip;
				sourceSE.volume = volume/100;
				sourceSE.Play();
				return sourceSE;
				
			}
		}
		return null;
	}

	/// <summary>
	/// Sets the music source directly from a 0–100 value without the global multiplier; does
	/// nothing before the first music play.
	/// </summary>
	public static void setVolumeBGM(int volume){
		Debug.Log("SoundTool setVolumeBGM  volume="+volume);
		if(sourceBGM != null){
			Debug.Log("SoundTool setVolumeBGM  sourceBGM!=null");
			sourceBGM.volume = (float) volume/100;
			Debug.Log("PlaySoundBGM  sourceBGM.volume="+sourceBGM.volume);
		}
	}
	/// <summary>
	/// Affects only the first effect channel; the second and third keep their volume.
	/// </summary>
	public static void setVolumeSE(int volume){
		
		if(sourceSE != null){
			sourceSE.volume = (float) volume/100;
		}
	}
	public static void StopSound(){
		if(sourceBGM != null){
			Debug.Log("stop bgm.");
			sourceBGM.Stop();
		}

	}
	public static void StopSE(){
		if(sourceSE != null){
			sourceSE.Stop();
		}
		
	}

}
