using UnityEngine;

[AddComponentMenu("BXP/Logic/Bike/BikeSoundController")]
public class BikeSoundController : BikeController
{
}
