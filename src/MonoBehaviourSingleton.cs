using UnityEngine;

public class MonoBehaviourSingleton<T> : CachedMonoBehaviour where T : MonoBehaviourSingleton<T>
{
	static T instance;

	/// <summary>
	/// The one T in the scene, found on first use and kept while it lives; null when there is none.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (!instance)
			{
				T[] found = (T[])FindSceneObjectsOfType(typeof(T));
				instance = found.Length > 0 ? found[0] : null;
			}
			return instance;
		}
	}
}
