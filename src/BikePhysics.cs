using UnityEngine;

[AddComponentMenu("BXP/Logic/Bike/BikePhysics")]
public class BikePhysics : BikeController
{
	[SerializeField]
	float topSpeed = 30f;
	public float TopSpeed
	{
		get { return topSpeed; }
	}

	int contacts;

	public bool IsTouchingGround
	{
		get { return contacts > 0; }
	}

	void OnCollisionEnter(Collision collision)
	{
		contacts++;
	}

	void OnCollisionExit(Collision collision)
	{
		contacts--;
	}

	public override void DoReset()
	{
		base.DoReset();
		rigidbody.velocity = Vector3.zero;
	}
}
