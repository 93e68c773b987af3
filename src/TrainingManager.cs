/*
 * Registers its instance in Start for GetInstance and takes a step number in ShowTrainingStep,
 * where a switch matches it against four step constants; other numbers match no case.
 */
using UnityEngine;

public class TrainingManager : MonoBehaviour {
	private static TrainingManager _instance;

	/// <summary>
	/// Each _EXT value is one above its base step.
	/// </summary>
	private const int TRAINING_STEP_1 = 1;
	private const int TRAINING_STEP_1_EXT = 2;
	private const int TRAINING_STEP_2 = 3;
	private const int TRAINING_STEP_2_EXT = 4;

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static TrainingManager GetInstance(){
		return _instance;
	}

	public void ShowTrainingStep(int step)
	{
		switch(step)
		{
		case TRAINING_STEP_1:
			break;
		case TRAINING_STEP_1_EXT:

			break;
		case TRAINING_STEP_2:
			
			break;
		case TRAINING_STEP_2_EXT:
			
			break;
		}
	}

}
