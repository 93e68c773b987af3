using UnityEngine;

public class CongratulationsLabel : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		// Rewritten every frame: full size from stage 64 onward, zero scale before that.
		if (UserManager.GetInstance().Stage >= 64) {
			this.transform.localScale = new Vector3 (64f,64f,1f);
		} else {
			this.transform.localScale = new Vector3 (0f,0f,1f);
		}
	}
}
