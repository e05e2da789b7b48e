using UnityEngine;

/// <summary>
/// Unlocks the game's achievements by id, such as "force_10000" (10000 shots in the simulator)
/// or "force_watchreplays". They are in-game achievements (LocalAchievement) that no validator
/// checks; the game unlocks them when it sees them earned, and the saved player keeps them.
/// </summary>
public class Achievements {
	public static LocalAchievement[] forcedAchievements = {
		new LocalAchievement(0, "Ten Thousand Rounds", "force_10000", "Fire 10000 rounds in the simulator.", null, 50, false, new string[] {"simulator"}),
		new LocalAchievement(1, "Replay Watcher", "force_watchreplays", "Watch a challenge replay.", null, 10, false, new string[] {"replay"})};

	// The saved player's achievements are earned again from their dates, and GameCircle (Amazon's
	// service) gets the in-game list to compare with its own
	public static void Load () {
		foreach (LocalAchievement achievement in forcedAchievements) {
			achievement.RelockResetDate();
			Player.AchievementData earned = Player.Instance.extraData["achievement" + achievement.uniqueId] as Player.AchievementData;
			if (earned != null)
				achievement.UnlockOnPreviousDate(earned.earnedDate);
		}
		GameCircle gameCircle = (GameCircle)Object.FindObjectOfType(typeof(GameCircle));
		if (gameCircle)
			gameCircle.StoreAchievements(forcedAchievements);
	}

	public static void ForceUnlock (string achievementID) {
		foreach (LocalAchievement achievement in forcedAchievements) {
			if (achievement.shortNameOfItem != achievementID)
				continue;
			// One the saved player earned before stays earned from its date, with no popup
			string key = "achievement" + achievement.uniqueId;
			Player.AchievementData earned = Player.Instance.extraData[key] as Player.AchievementData;
			if (earned != null)
				achievement.UnlockOnPreviousDate(earned.earnedDate);
			if (achievement.GetIsUnlocked())
				return;
			achievement.Unlock();
			Player.Instance.extraData[key] = achievement.GetBaseData();
			Player.Save();
		}
	}
}
