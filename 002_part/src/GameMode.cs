using UnityEngine;

/// <summary>
/// The screen or range mode the game is in; GlobalControl.CURRENTGAMEMODE holds the current one.
/// </summary>
[System.Serializable]

public enum GameMode {
	Menu = 0,
	MapView = 1,
	Simulator = 2,
	Upgrades = 3,
	Dealer = 4,
	SimpleRange = 5,
	ActionRange = 6,
	MarksmanRange = 7,
	MultiTargetRange = 8,
	NominatedTarget = 9,
	SideshowRange = 10,
	FlyingFruitRange = 11,
	Destruction = 12,
	WaveMode = 13,
	Zombie = 14,
	ChallengeRange = 15,
	ShootingAlley = 16
}
