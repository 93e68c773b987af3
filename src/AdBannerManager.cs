using UnityEngine;
using Ads;

/// <summary>
/// Ads: shown while the player has not bought them away (UserManager.AdDisabled).
/// </summary>
public class AdBannerManager  {

	private static AdBannerManager _instance;

	private AdBannerManager(){

	}

	public static AdBannerManager GetInstance() {
		if (_instance == null) {
			_instance = new AdBannerManager();
		}
		
		return _instance;
	}

	/// <summary>
	/// False once ads are removed by a purchase; the banner's room (42) is kept only while true.
	/// </summary>
	public static bool WillDisplayAD()
	{
		return !UserManager.GetInstance().AdDisabled;
	}

	public void ShowInterstitialAD()
	{
		if(!WillDisplayAD())
		{
			return;
		}
		AdNetwork.ShowInterstitial();
	}

	/// <summary>
	/// Called right after a purchase set UserManager.AdDisabled: the banner goes away now.
	/// </summary>
	public void DisableAd()
	{
		AdNetwork.HideBanner();
	}
}
