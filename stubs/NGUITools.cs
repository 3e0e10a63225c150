// Stand-in for NGUI's NGUITools: only the call that UIVisibility makes.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
