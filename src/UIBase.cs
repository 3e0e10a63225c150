public class UIBase : CachedMonoBehaviour
{
}
