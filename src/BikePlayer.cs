/*
 * Ties one bike's components together. Awake gathers the sibling components and every child
 * BikeController, and later calls pass reset, checkpoint return, pause and character events on to
 * those controllers. SetCharacter spawns a rider from a prefab and remembers that prefab, so reset
 * and checkpoint return can respawn a fresh rider. Each frame the rider's animation is driven from
 * the rigidbody. Instance points at the main player only after SetMainBikePlayer and is cleared
 * when that player is destroyed.
 */
using UnityEngine;

[AddComponentMenu("BXP/Logic/BikePlayer")]
public class BikePlayer : CachedMonoBehaviour, IPausable, IReset
{
	/// <summary>
	/// Captured in Start, so DoReset returns the bike to the pose it had before its first frame.
	/// </summary>
	private Vector3 startPosition;
	private Quaternion startRotation;

	private new Rigidbody rigidbody;
	BikeController[] bikeControllers;

	public static BikePlayer Instance { get; private set; }

	public bool IsPaused { get; private set; }

	public BikeCharacter Character { get; private set; }
	public BikeControls Controls { get; private set; }
	public BikePhysics Physics { get; private set; }
	public BikeSoundController SoundController { get; private set; }
	public BikeBailController BailController { get; private set; }
	public BikeSidekickController SidekickController { get; private set; }
	public Bike Bike { get; private set; }

	BikeCharacter characterPrefab;

	public bool IsMainPlayer
	{
		get { return this == Instance; }
	}

	protected override void Awake()
	{
		base.Awake();

		Bike = GetComponent<Bike>();

		Controls = GetComponent<BikeControls>();
		Physics = GetComponent<BikePhysics>();
		SoundController = GetComponent<BikeSoundController>();
		BailController = GetComponent<BikeBailController>();
		SidekickController = GetComponent<BikeSidekickController>();

		rigidbody = GetComponent<Rigidbody>();

		Bike.SetPlayer(this);

		// Collected once here, so controllers added later are not paused, reset or notified.
		bikeControllers = GetComponentsInChildren<BikeController>();
	}

	void Start()
	{
		startPosition = cachedTransform.position;
		startRotation = cachedTransform.rotation;
	}

	void LateUpdate()
	{
		if (Character)
		{
			var magnitude = rigidbody.velocity.magnitude;
			// A speed of 5 with a TopSpeed of 20 gives 0.25, and speeds at or above TopSpeed clamp
			// to 1. In the air the value is replaced by the x of the bike's up vector, which
			// ranges from -1 to 1 and is not clamped.
			var velocity = Mathf.Clamp01(magnitude / Physics.TopSpeed);

			if (!Physics.IsTouchingGround)
				velocity = cachedTransform.up.x;

			Character.AnimationController.Lean(velocity);
			Character.AnimationController.Velocity(velocity);
		}
	}

	protected void OnDestroy()
	{
		if (Character)
			IMGTools.DestroyImmediate(Character.gameObject, false);

		if (Instance == this)
			Instance = null;
	}

	public void SetCharacter(BikeCharacter prefab)
	{
		characterPrefab = prefab;

		// The previous rider is destroyed immediately, so only one spawned rider exists at a time.
		if (Character)
			IMGTools.DestroyImmediate(Character.gameObject, false);

		Character = ((GameObject)Instantiate(prefab.gameObject)).GetComponent<BikeCharacter>();
		Character.SetState(BikeCharacter.State.Bike);
		Character.AttachCharacterToBike(Bike);
	}

	public void ReturnToCheckpoint(CheckpointProp checkpoint)
	{
		cachedTransform.position = checkpoint.cachedTransform.position;
		cachedTransform.rotation = checkpoint.cachedTransform.rotation;

		foreach (var controller in bikeControllers)
		{
			// On a checkpoint return the sidekick controller is not fully reset. It only gets
			// ResetSidekickIfPossible.
			if (!(controller is BikeSidekickController))
				controller.DoReset();
			else
				((BikeSidekickController)controller).ResetSidekickIfPossible();
		}

		if (characterPrefab)
			SetCharacter(characterPrefab);
	}

	public void DoReset()
	{
		cachedTransform.position = startPosition;
		cachedTransform.rotation = startRotation;

		foreach (var controller in bikeControllers)
			controller.DoReset();

		if (characterPrefab)
			SetCharacter(characterPrefab);

		// This only has an effect if the player is paused.
		Continue();
	}

	public void Pause()
	{
		if (!IsPaused)
		{
			IsPaused = true;
			foreach (var controller in bikeControllers)
				controller.Pause();

			// Disabling the component stops LateUpdate, so the rider animation freezes while
			// paused.
			enabled = false;
		}
	}

	public void Continue()
	{
		if (IsPaused)
		{
			enabled = true;
			foreach (var controller in bikeControllers)
				controller.Continue();
			IsPaused = false;
		}
	}

	public void OnCharacterAttachedToBike(BikeCharacter character, Bike bike)
	{
		foreach (var controller in bikeControllers)
			controller.OnCharacterAttached(character);
	}

	public void OnCharacterDetachedFromBike(BikeCharacter character, Bike bike)
	{
		foreach (var controller in bikeControllers)
			controller.OnCharacterDetached(character);
	}

	public void SetMainBikePlayer()
	{
		BikePlayer.Instance = this;
	}

	void OnStartBailing(PhysicsContactPoint contact)
	{
		MonoBehaviourSingleton<BikeRaceLogic>.Instance.Fail(contact.prop ? contact.prop.CrashMessage : null);
	}
}
