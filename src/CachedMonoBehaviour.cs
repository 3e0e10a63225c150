using UnityEngine;

public class CachedMonoBehaviour : MonoBehaviour
{
	public static bool IsApplicationShuttingDown { get; private set; }

	public Transform cachedTransform { get; private set; }

	protected virtual void Awake()
	{
		cachedTransform = transform;
	}

	protected virtual void OnEnable()
	{}

	void OnApplicationQuit()
	{
		IsApplicationShuttingDown = true;
	}
}
