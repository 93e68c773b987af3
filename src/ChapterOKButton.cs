using UnityEngine;

public class ChapterOKButton : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Click handler with no body, so pressing this button does nothing here.
	/// </summary>
	void OnClick ()
	{
	}

	
	
}
