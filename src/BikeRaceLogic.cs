using UnityEngine;

[AddComponentMenu("BXP/Logic/BikeRaceLogic")]
public class BikeRaceLogic : MonoBehaviourSingleton<BikeRaceLogic>
{
	public bool IsFailed { get; private set; }

	public string FailMessage { get; private set; }

	void Start()
	{
		// The race's checkpoints are followed from the first frame.
		CheckpointManager.Initialize();
	}

	public void Fail(string message)
	{
		IsFailed = true;
		FailMessage = message;
	}
}
