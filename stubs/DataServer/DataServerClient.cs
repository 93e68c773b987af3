// Stand-in for the game's data server: nothing is sent; each upload is only logged with its values.
using UnityEngine;

namespace DataServer
{
	public static class DataServerClient
	{
		public static void UploadPayment(int dollars)
		{
			Debug.Log("DataServer: payment upload dollars=" + dollars);
		}

		public static void UploadUser(int highestStage, int corns)
		{
			Debug.Log("DataServer: user upload highestStage=" + highestStage + " corns=" + corns);
		}
	}
}
