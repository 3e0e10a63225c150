using System;
using UnityEngine;

public static class Extensions
{
	public static bool EqualsIgnoreCase(this string s, string other)
	{
		return string.Equals(s, other, StringComparison.OrdinalIgnoreCase);
	}

	public static void SetLayerRecursively(this GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			child.gameObject.SetLayerRecursively(layer);
	}
}
