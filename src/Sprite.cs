using UnityEngine;

[AddComponentMenu("BXP/Logic/Sprite")]
public class Sprite : CachedMonoBehaviour
{
}
