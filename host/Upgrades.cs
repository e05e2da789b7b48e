// The simple upgrades screen's prefab, which the unwritten assets hold: the delivery countdown
// overlay (UI-Prefabs/TimerOverlay) with its TimerController and the time label it writes.
using UnityEngine;

public static class Upgrades
{
	public static void Supply()
	{
		Resources.Supply("UI-Prefabs/TimerOverlay", TimerOverlay);
	}

	static GameObject TimerOverlay()
	{
		GameObject overlay = new GameObject("TimerOverlay");
		TimerController timer = overlay.AddComponent<TimerController>();
		timer.countdownText = new GameObject("TimerText").AddComponent<SpriteText>();
		timer.countdownText.transform.parent = overlay.transform;
		return overlay;
	}
}
