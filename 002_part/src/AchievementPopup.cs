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

	// The menu's "achievement earned" popup shows the name for a few seconds
	public static void NewAchievementPop(string nameOfItem, string shortNameOfItem) {
		MenuInterface menu = MenuInterface.selfReference;
		menu.achEarnedText.Text = nameOfItem.ToUpper();
		menu.achEarnedPopup.gameObject.SetActive(true);
		menu.achEarnedPopup.BringIn();
		menu.achEarnedPopup.Invoke("Dismiss", 3f);
		GlobalControl.DebugShow("Achievement earned: " + nameOfItem);
	}
}
