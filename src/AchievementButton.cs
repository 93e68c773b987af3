/*
 * Defines a click handler with an empty body, so clicks have no effect.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour {
	
	void OnClick(){
	}
	
}
