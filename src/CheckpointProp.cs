using System;
using UnityEngine;

[AddComponentMenu("BXP/Logic/Props/CheckpointProp")]
public class CheckpointProp : Prop
{
	public event Action<CheckpointProp> OnTriggered;

	void OnTriggerEnter(Collider other)
	{
		BikePlayer player = other.GetComponent<BikePlayer>();
		if (player && player.IsMainPlayer && OnTriggered != null)
			OnTriggered(this);
	}
}
