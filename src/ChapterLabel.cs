using UnityEngine;

public class ChapterLabel : MonoBehaviour
{
	
	// Use this for initialization
	UILabel _label;
	void Start ()
	{
		_label = GetComponent (typeof(UILabel)) as UILabel;
	}

	// Update is called once per frame
	void Update ()
	{
		// Integer division by 8 after adding 2, so stage 6 gives chapter 1 and stage 14 gives
		// chapter 2.
		int chapter = (UserManager.GetInstance ().Stage + 2) / 8;
		_label.text = "Chapter " + chapter.ToString () + "\nComplete!";
	}


}
