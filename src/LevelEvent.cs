/// <summary>
/// A pooled event carrying a level, which is reset to its default when the event is returned.
/// </summary>
public class LevelEvent<T> : GameEvent where T : ILevel
{
    public T Level { get; set; }

    public override void OnReturnedToPool()
    {
        base.OnReturnedToPool();

        Level = default(T);
    }
}
