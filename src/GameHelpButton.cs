/*
 * Declares an OnClick handler for this button; its body is empty.
 */
using UnityEngine;

public class GameHelpButton : MonoBehaviour 
{
	void OnClick()
	{
	}
}
