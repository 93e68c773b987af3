using UnityEngine;
using DataServer;

/// <summary>
/// Uploads payments and the player's progress to the game's data server.
/// </summary>
public class DataServerManager  {

	private static DataServerManager _instance;

	private DataServerManager(){

	}

	public static DataServerManager GetInstance() {
		if (_instance == null) {
			_instance = new DataServerManager();
		}
		
		return _instance;
	}

	public void UploadPaymentData(int dollars)
	{
		DataServerClient.UploadPayment(dollars);
	}

	/// <summary>
	/// Sent when the highest stage rises: the highest stage and the coins.
	/// </summary>
	public void UploadUserData()
	{
		DataServerClient.UploadUser(StageManager.HighestStage, UserManager.GetInstance().Corns);
	}
}
