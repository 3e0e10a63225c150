using UnityEngine;

[AddComponentMenu("BXP/Logic/Bike/Bike")]
public class Bike : CachedMonoBehaviour
{
	public BikePlayer Player { get; private set; }

	public void SetPlayer(BikePlayer player)
	{
		Player = player;
	}
}
