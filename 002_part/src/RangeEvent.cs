using UnityEngine;

/// <summary>
/// Values shared by a running range: target health levels, mode time limits, destructible counts,
/// the player's health and the sideshow target mode.
/// </summary>
[System.Serializable]
public class RangeEvent {
	/// <summary>
	/// Health steps of the targets; a target above the first step shows body armour.
	/// </summary>
	[System.NonSerialized]
	public static int[] rangeTarget_HealthLevels = {25, 50, 75, 100};
	[System.NonSerialized]
	public static float playerHealth;
	// Seconds a multi-target round lasts, as long as its targets stay up
	[System.NonSerialized]
	public static float modeTime_MultiTarget = 30f;
	[System.NonSerialized]
	public static float modeTime_Destruction = 30f;
	[System.NonSerialized]
	public static float modeTime_FlyingFruit = 30f;
	[System.NonSerialized]
	public static int rangeTarget_DestructableHit;
	[System.NonSerialized]
	public static int rangeTarget_DestructableDestroyed;
	[System.NonSerialized]
	// Runners take their path three times as fast as a zombie of the ladder's first event
	public static float zombieRunnerSpeed = 3f;
	[System.NonSerialized]
	public static sideshowTargetMode sideShow_TargetMode;
}
