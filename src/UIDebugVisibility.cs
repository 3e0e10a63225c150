/*
 * Visibility component that keeps its object hidden outside debug builds.
 */
using UnityEngine;

[AddComponentMenu("EvdaTia/UI/UIDebugVisibility")]
public class UIDebugVisibility : UIVisibility {
	/* Overrides */
	protected override void OnEnable() {
		// Done before base.OnEnable, so the base applies the forced-off value.
		visible = Debug.isDebugBuild && visible;
		
		base.OnEnable();
	}
}
