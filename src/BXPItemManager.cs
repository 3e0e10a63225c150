using UnityEngine;

[AddComponentMenu("BXP/Logic/BXPItemManager")]
public class BXPItemManager : MonoBehaviourSingleton<BXPItemManager>
{
	public BXPItem[] items;

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public BXPItem GetItem(int id)
	{
		foreach (BXPItem item in items)
		{
			if (item.id == id)
				return item;
		}
		return null;
	}
}
