public class EquippedItemEvent : GameEvent
{
	public BXPItem Item { get; set; }

	public override void OnReturnedToPool()
	{
		base.OnReturnedToPool();

		Item = null;
	}
}
