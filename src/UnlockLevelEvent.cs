/// <summary>
/// A level event that adds a pending flag, cleared together with the level when the event returns
/// to the pool.
/// </summary>
public class UnlockLevelEvent<T> : LevelEvent<T> where T : ILevel
{
    public bool IsPending { get; set; }

    public override void OnReturnedToPool()
    {
        base.OnReturnedToPool();

        IsPending = false;
    }
}
