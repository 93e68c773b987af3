// Stand-in for the Facebook SDK for Unity (Facebook.Unity): never signs in and shows nothing.
// Each request is logged with its values; login answers refused and share answers cancelled.
using System;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn
		{
			get { return false; }
		}

		public static void LogIn(Action<bool> onResult)
		{
			Debug.Log("Facebook: login requested, refused");
			onResult(false);
		}

		public static void Share(string title, Action<bool> onResult)
		{
			Debug.Log("Facebook: share requested: " + title + ", cancelled");
			onResult(false);
		}

		public static void PostScore(int score)
		{
			Debug.Log("Facebook: post score " + score + ", not signed in");
		}

		// onFriend(facebook id, name, score) is called once per friend: never, signed out.
		public static void RequestFriendScores(Action<string, string, int> onFriend)
		{
			Debug.Log("Facebook: friend scores requested, not signed in");
		}

		// onPicture(facebook id, picture) is called when the picture is loaded: never, signed out.
		public static void RequestPicture(string fid, Action<string, Texture2D> onPicture)
		{
			Debug.Log("Facebook: picture of " + fid + " requested, not signed in");
		}
	}
}
