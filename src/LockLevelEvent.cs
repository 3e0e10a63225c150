/// <summary>
/// A level event with no extra data, told apart from other level events only by its type.
/// </summary>
public class LockLevelEvent<T> : LevelEvent<T> where T : ILevel
{
}
