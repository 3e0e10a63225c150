public class GameEvent : IEvent
{
	public virtual void OnReturnedToPool()
	{}
}
