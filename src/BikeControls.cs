using UnityEngine;

[AddComponentMenu("BXP/Logic/Bike/BikeControls")]
public class BikeControls : BikeController
{
}
