// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics): each event is only
// logged with its parameter.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, string parameterName, long parameterValue)
		{
			Debug.Log("FirebaseAnalytics.LogEvent " + name + " " + parameterName + "=" + parameterValue);
		}
	}
}
