public interface IEvent
{
	void OnReturnedToPool();
}
