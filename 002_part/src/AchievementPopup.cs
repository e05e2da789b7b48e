using UnityEngine;

/// <summary>
/// The popup that announces an unlocked achievement.
/// </summary>
public class AchievementPopup : MonoBehaviour {
	// Whether the popup shows the achievement's icon
	public static bool showIcon = true;

	public static void SetShowIcon(bool show) {
		showIcon = show;
	}

	public static void NewAchievementPop(string nameOfItem, string shortNameOfItem) {
		throw new System.NotImplementedException("menu");
	}
}
