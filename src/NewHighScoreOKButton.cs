/*
 * On click, passes the sibling Input field's text to GameView as the player name, or "HIGH SCORE"
 * when the field is empty.
 */
using UnityEngine;

public class NewHighScoreOKButton : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnClick (){
		UIInput input = transform.parent.Find("Input").GetComponent(typeof(UIInput)) as UIInput;
		if(input.text.Equals(string.Empty)){
			GameView.GetInstance().NewScoreInputComplete("HIGH SCORE");
		}else{
			GameView.GetInstance().NewScoreInputComplete(input.text);
		}
	}
}
