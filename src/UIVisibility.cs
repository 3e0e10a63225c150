/*
 * Shows or hides its game object to match a serialized flag. The flag is applied whenever it is
 * set and again each time the component is enabled.
 */
using UnityEngine;

[AddComponentMenu("EvdaTia/UI/UIVisibility")]
public class UIVisibility : UIBase {
    /* Inspector Exposed */
	[SerializeField]
    private bool m_visible = true;
    
    /* Properties */   
    [ExposeProperty]
    public bool visible {
        set {
			m_visible = value;
			
			NGUITools.SetActive(gameObject, value);
        }
        
        get {
			return m_visible;
        }
    }
	
	/* Events */
	protected override void OnEnable () {
		base.OnEnable();
		
		// Reapplies the stored flag; if it is false, this deactivates the object right after
		// enabling.
		NGUITools.SetActive(gameObject, visible);
	}
}
