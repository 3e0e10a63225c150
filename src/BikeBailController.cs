using UnityEngine;

[AddComponentMenu("BXP/Logic/Bike/BikeBailController")]
public class BikeBailController : BikeController
{
	bool isBailing;

	/// <summary>
	/// The bike crashes on a prop with a crash message, or on anything while upside down; it bails
	/// once until DoReset.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		Prop prop = collision.gameObject.GetComponent<Prop>();
		if (!isBailing && ((prop && !string.IsNullOrEmpty(prop.CrashMessage)) || cachedTransform.up.y < 0f))
		{
			isBailing = true;
			PhysicsContactPoint contact = new PhysicsContactPoint();
			contact.prop = prop;
			MessageUtils.SendMessage(gameObject, "OnStartBailing", contact);
		}
	}

	public override void DoReset()
	{
		base.DoReset();
		isBailing = false;
	}
}
