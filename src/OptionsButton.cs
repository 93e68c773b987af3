/*
 * Provides a click handler with an empty body, so clicks are ignored.
 */
using UnityEngine;

public class OptionsButton : MonoBehaviour {

	void OnClick(){
	}
}
