using UnityEngine;

public class World : ScriptableObject
{
	public LevelBXP[] levels;

	public string leaderboard = string.Empty;

	public string achievementId = string.Empty;

	public int GetOverallScore()
	{
		int score = 0;
		foreach (LevelBXP level in levels)
			score += level.CurrentScore;
		return score;
	}

	/// <summary>
	/// Sends the world's achievement once every one of its levels is completed.
	/// </summary>
	public void TrackWorldFinished()
	{
		foreach (LevelBXP level in levels)
		{
			if (!level.IsCompleted)
				return;
		}
		AchievementEvent e = ObjectPoolManager.GetObject<AchievementEvent>();
		e.AchievementId = achievementId;
		e.Completed = true;
		e.ShouldDisplayNotification = true;
		Singleton<EventSystem>.Instance.SendEvent(e);
	}
}
