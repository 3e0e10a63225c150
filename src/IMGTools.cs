using UnityEngine;

public static class IMGTools
{
	public static void SetActive(GameObject go, bool active)
	{
		go.SetActive(active);
	}

	public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
	{
		Object.DestroyImmediate(obj, allowDestroyingAssets);
	}
}
