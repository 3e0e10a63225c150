/*
 * Stores the transform's parent once in Awake; reparenting later does not update the stored value.
 */
using UnityEngine;

[AddComponentMenu("EvdaTia/UI/UILayer")]
public class UILayer : CachedMonoBehaviour {
	
	public Transform parent { get; private set; }
	
	protected override void Awake()
	{
		base.Awake();
		parent = cachedTransform.parent;
	}
	
}
