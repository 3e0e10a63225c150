using UnityEngine;
using System.Collections;

// Used to sort Sprites based on depth
public class SpriteDrawLayerComparer : IComparer
{
	static Sprite s1;
	static Sprite s2;

	/// <summary>
	/// Larger key means farther ahead of the camera; returning -1 for it sorts farther sprites
	/// first, so nearer ones draw over them.
	/// </summary>
	int IComparer.Compare( object a, object b)
	{
		s1 = (Sprite)a;
		s2 = (Sprite)b;		
		
		// Without a main camera every pair compares equal, leaving order to the sort.
		Camera currentCamera = Camera.main;
		if ( currentCamera != null)
		{
			Transform camTransform = currentCamera.transform ;
			float dotProduct1 = Vector3.Dot ( camTransform.forward , s1.cachedTransform.position );
			float dotProduct2 = Vector3.Dot ( camTransform.forward , s2.cachedTransform.position );
			
			// Apply distance factors
			// Gives us a better result when depth is close together
			dotProduct1 *= (camTransform.position - s1.cachedTransform.position).sqrMagnitude;
			// Scaling by squared distance spreads keys apart, e.g. dot 2 at distance 3 gives 18.
			dotProduct2 *= (camTransform.position - s2.cachedTransform.position).sqrMagnitude;
			// Once we have the distances we can compare against each other
			if ( dotProduct1 < dotProduct2 )
			{
				return 1;
			} else if ( dotProduct1 > dotProduct2 )
			{
				return -1;
			}
		}
		
		return 0;
	}
}
