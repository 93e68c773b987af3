/*
 * On click, plays the button sound and shows view 13.
 */
using UnityEngine;

public class AboutBackButton : MonoBehaviour
{
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		UIManager.GetInstance().ShowView(13);
	}
}
