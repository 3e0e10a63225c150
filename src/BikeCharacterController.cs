/*
 * Disables the component on pause and restores its earlier enabled state on continue, caching the
 * sibling BikeCharacter at Awake.
 */
using UnityEngine;

[AddComponentMenu("")]
public class BikeCharacterController : CachedMonoBehaviour, IPausable, IReset
{
	bool wasEnabled;

	public bool             IsPaused{ get; private set; }
	public BikeCharacter    Character{ get; private set; }

	protected override void Awake()
	{
		base.Awake();
		wasEnabled = enabled;
		Character = GetComponent<BikeCharacter>();
	}

	public virtual void DoReset()
	{}

	public virtual void Pause()
	{
		// Repeated pauses skip this, so the saved state isn't overwritten with false.
		if(!IsPaused)
		{
			wasEnabled = enabled;
			enabled = false;
		}

		IsPaused = true;
	}

	public virtual void Continue()
	{
		enabled = wasEnabled;
		IsPaused = false;
	}
}
