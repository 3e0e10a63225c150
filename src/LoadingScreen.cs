/*
 * Adds a menu-listed component whose empty Start gives it no runtime behaviour.
 */
using UnityEngine;

[AddComponentMenu("EvdaTia/UI/LoadingScreen")]
public class LoadingScreen : MonoBehaviour {
	
	void Start () {
	}

}
