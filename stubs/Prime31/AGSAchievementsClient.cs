// Stand-in for the GameCircle plugin's AGSAchievementsClient and AGSAchievement (Amazon GameCircle
// is not part of this project): the in-process service keeps the achievements' progress in
// memory and answers from it; an achievement is unlocked at 100 percent. The answers reach the
// game on a later frame, through AGSCallbacks; a call made before the service is ready fails.
using System;
using System.Collections.Generic;

public static class AGSAchievementsClient
{
	static readonly Dictionary<string, AGSAchievement> achievements = new Dictionary<string, AGSAchievement>();

	public static event Action<string> UpdateAchievementSucceededEvent;
	public static event Action<string, string> UpdateAchievementFailedEvent;
	public static event Action<List<AGSAchievement>> RequestAchievementsSucceededEvent;
	public static event Action<string> RequestAchievementsFailedEvent;

	public static void UpdateAchievementProgress(string achievementId, float progress)
	{
		if (!AGSClient.IsServiceReady())
		{
			AGSCallbacks.Post(() => { if (UpdateAchievementFailedEvent != null) UpdateAchievementFailedEvent(achievementId, "Service not ready"); });
			return;
		}
		if (!achievements.TryGetValue(achievementId, out AGSAchievement achievement))
			achievements[achievementId] = achievement = new AGSAchievement { id = achievementId };
		achievement.progress = Math.Max(achievement.progress, progress);
		achievement.isUnlocked = achievement.progress >= 100f;
		AGSCallbacks.Post(() => { if (UpdateAchievementSucceededEvent != null) UpdateAchievementSucceededEvent(achievementId); });
	}

	public static void RequestAchievements()
	{
		if (!AGSClient.IsServiceReady())
		{
			AGSCallbacks.Post(() => { if (RequestAchievementsFailedEvent != null) RequestAchievementsFailedEvent("Service not ready"); });
			return;
		}
		List<AGSAchievement> list = new List<AGSAchievement>();
		foreach (AGSAchievement a in achievements.Values) list.Add(new AGSAchievement { id = a.id, progress = a.progress, isUnlocked = a.isUnlocked });
		AGSCallbacks.Post(() => { if (RequestAchievementsSucceededEvent != null) RequestAchievementsSucceededEvent(list); });
	}
}

public class AGSAchievement
{
	public string id;
	public float progress;
	public bool isUnlocked;
}
