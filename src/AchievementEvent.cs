/// <summary>
/// Carries an achievement id with completion and notification flags, and clears all three when the
/// event returns to the pool for reuse.
/// </summary>
public class AchievementEvent : GameEvent
{
    public string AchievementId { get; set; }

    public bool Completed { get; set; }

    public bool ShouldDisplayNotification { get; set; }

    public override void OnReturnedToPool()
    {
        base.OnReturnedToPool();

        AchievementId = null;
        ShouldDisplayNotification = false;
        Completed = false;
    }
}
