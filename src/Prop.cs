using UnityEngine;

[AddComponentMenu("BXP/Logic/Props/Prop")]
public class Prop : CachedMonoBehaviour
{
	// What the race shows when the rider crashes on this prop; empty for a prop that is safe to touch.
	[SerializeField]
	string crashMessage = string.Empty;
	public string CrashMessage
	{
		get { return crashMessage; }
	}
}
