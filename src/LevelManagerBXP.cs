public class LevelManagerBXP : Singleton<LevelManagerBXP>
{
	// Set by whoever starts a level.
	public LevelBXP CurrentLevel { get; set; }
}
