public enum LeaderboardSubmitType
{
	Level,
	World
}
