using UnityEngine;

/// <summary>
/// How the menu's weapon showcase is shown: lobby view, simulator, free photo view, the idle
/// animated view, or no showcase.
/// </summary>
[System.Serializable]

public enum ShowcaseMode {
	Lobby = 0,
	Simulator = 1,
	Photo = 2,
	Animated = 3,
	NoShowcase = 4
}
