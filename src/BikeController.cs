using UnityEngine;

[AddComponentMenu("")]
public class BikeController : CachedMonoBehaviour, IPausable, IReset
{
	bool wasEnabled;

	public bool IsPaused { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		wasEnabled = enabled;
	}

	public virtual void DoReset()
	{}

	public virtual void Pause()
	{
		if (!IsPaused)
		{
			// Captured on the first pause only, so a repeated Pause cannot overwrite it with false.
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

	public virtual void OnCharacterAttached(BikeCharacter character)
	{}

	public virtual void OnCharacterDetached(BikeCharacter character)
	{}
}
