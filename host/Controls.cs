// The range controls' and the small services' parts, which the unwritten assets and the Init scene
// hold: the aiming stick the range guns carry beside their fire pad, the shell the tab bar's ammo
// box ejects (UI-Prefabs/AmmoBox_EjectShell), and the Init scene's language handler and frame-rate
// counter.
using UnityEngine;

public static class Controls
{
	public static void Supply()
	{
		Resources.Supply("UI-Prefabs/AmmoBox_EjectShell", EjectShell);
		new GameObject("LanguageHandler").AddComponent<LanguageHandler>();
		new GameObject("FPSCounter", typeof(GUIText)).AddComponent<FPSCounter>();
	}

	// The aiming stick under a range gun: its touch zone left unset, so the game's default holds
	// (the left 40% by the lower 60% of the screen); the stick centres where the finger lands and
	// gives full push 64 pixels out (0.2 of half the screen's height).
	public static void Thumbstick(Transform gun)
	{
		Joystick stick = new GameObject("Thumbstick").AddComponent<Joystick>();
		stick.transform.parent = gun;
		stick.controlType = TouchControlType.joystick;
		stick.recentreJoystickOnTouchStart = true;
	}

	// A brass case sprite with its motion
	static GameObject EjectShell()
	{
		GameObject shell = new GameObject("AmmoBox_EjectShell");
		shell.AddComponent<SpriteRoot>().SetSize(0.04f, 0.1f);
		shell.AddComponent<AmmoBoxEjectedShell>();
		return shell;
	}
}
