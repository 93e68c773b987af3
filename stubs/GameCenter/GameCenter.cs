// Stand-in for Game Center (the iOS leaderboard service): never signs in and shows nothing; each
// request is logged, sign-in answers refused.
using System;
using UnityEngine;

namespace GameCenter
{
	public static class GameCenterService
	{
		public static bool IsSignedIn
		{
			get { return false; }
		}

		public static void SignIn(Action<bool> onResult)
		{
			Debug.Log("GameCenter: sign-in requested, refused");
			onResult(false);
		}

		public static void ShowLeaderboard()
		{
			Debug.Log("GameCenter: leaderboard requested, nothing shown");
		}
	}
}
