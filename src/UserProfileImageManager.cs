using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook profile pictures of friends by Facebook id, kept as they load.
/// </summary>
public class UserProfileImageManager {

	private static UserProfileImageManager _instance;

	private Dictionary<string,Texture2D> _profiles = new Dictionary<string,Texture2D>();

	private UserProfileImageManager(){

	}

	public static UserProfileImageManager GetInstance() {
		if (_instance == null) {
			_instance = new UserProfileImageManager();
		}
		
		return _instance;
	}

	public void LoadProfile(string fid)
	{
		FB.RequestPicture(fid, OnPictureLoaded);
	}

	void OnPictureLoaded(string fid, Texture2D picture)
	{
		_profiles[fid] = picture;
	}

	/// <summary>
	/// The friend's picture where one was loaded, else null.
	/// </summary>
	public Texture2D GetProfile(string fid)
	{
		Texture2D picture = null;
		_profiles.TryGetValue(fid, out picture);
		return picture;
	}
}
