using UnityEngine;

public class CornsLabel : MonoBehaviour {

	private UILabel _label;
	
	public CornsLabel()
	{
		
	}
	// Use this for initialization
	void Start () {
		_label = GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame, so coin changes show without any notification.
		_label.text = UserManager.GetInstance().Corns.ToString();
	}
}
