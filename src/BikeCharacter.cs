using UnityEngine;

[AddComponentMenu("BXP/Logic/Character/BikeCharacter")]
public class BikeCharacter : CachedMonoBehaviour
{
	public enum State
	{
		Bike,
		Menu
	}

	public bool IsFemale { get; set; }

	public BikeCharacterAnimationController AnimationController { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		AnimationController = GetComponent<BikeCharacterAnimationController>();
	}

	/// <summary>
	/// Menu plays the menu idle; Bike leaves the riding pose as it is.
	/// </summary>
	public void SetState(State state)
	{
		if (state == State.Menu)
			AnimationController.MenuIdle();
	}

	public void AttachCharacterToBike(Bike bike)
	{
		cachedTransform.position = bike.cachedTransform.position;
		cachedTransform.rotation = bike.cachedTransform.rotation;
		cachedTransform.parent = bike.cachedTransform;
		bike.Player.OnCharacterAttachedToBike(this, bike);
	}
}
