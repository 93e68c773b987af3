using UnityEngine;

/// <summary>
/// Keeps a named byte record in PlayerPrefs, as a base64 string.
/// </summary>
public class DataManager {

	/// <summary>
	/// An empty array when nothing is saved under the name.
	/// </summary>
	public static byte[] loadRecord(string name)
	{
		return System.Convert.FromBase64String(PlayerPrefs.GetString(name, string.Empty));
	}

	public static void saveRecord(string name, byte[] data)
	{
		PlayerPrefs.SetString(name, System.Convert.ToBase64String(data));
		PlayerPrefs.Save();
	}
}
