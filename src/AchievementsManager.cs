using System;
using UnityEngine;

[AddComponentMenu("BXP/Logic/AchievementsManager")]
public class AchievementsManager : MonoBehaviourSingleton<AchievementsManager>
{
	public void ReportScore(long score, string board, Action<bool> callback)
	{
		Social.ReportScore(score, board, callback);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		Singleton<EventSystem>.Instance.AddListener<AchievementEvent>(HandleAchievementEvent);
	}

	void OnDisable()
	{
		Singleton<EventSystem>.Instance.RemoveListener<AchievementEvent>(HandleAchievementEvent);
	}

	void HandleAchievementEvent(AchievementEvent e)
	{
		if (e.Completed)
		{
			Social.ReportProgress(e.AchievementId, 100.0, delegate(bool success) {});
			if (e.ShouldDisplayNotification)
				Debug.Log("Achievement completed: " + e.AchievementId);
		}
	}
}
