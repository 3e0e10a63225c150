using UnityEngine;

public static class GameObjectPool
{
	// Nothing hands instances back yet, so none are kept for reuse.
	public static GameObject Instantiate(GameObject prefab)
	{
		return (GameObject)Object.Instantiate(prefab);
	}
}
