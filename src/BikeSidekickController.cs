using UnityEngine;

[AddComponentMenu("BXP/Logic/Bike/BikeSidekickController")]
public class BikeSidekickController : BikeController
{
	public void ResetSidekickIfPossible()
	{
		if (enabled)
			DoReset();
	}
}
