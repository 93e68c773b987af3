// Stand-in for the ad network SDK: shows nothing; each request is only logged.
using UnityEngine;

namespace Ads
{
	public static class AdNetwork
	{
		public static void ShowInterstitial()
		{
			Debug.Log("AdNetwork: interstitial requested, nothing shown");
		}

		public static void HideBanner()
		{
			Debug.Log("AdNetwork: banner hidden");
		}
	}
}
