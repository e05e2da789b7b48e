using UnityEngine;

/// <summary>
/// The popup that announces an unlocked achievement.
/// </summary>
public class AchievementPopup : MonoBehaviour {
	// Whether the popup shows the achievement's icon
	public static void SetShowIcon(bool showIcon) {
		throw new System.NotImplementedException("menu");
	}

	public static void NewAchievementPop(string nameOfItem, string shortNameOfItem) {
		throw new System.NotImplementedException("menu");
	}
}
