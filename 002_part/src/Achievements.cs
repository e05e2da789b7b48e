using UnityEngine;

/// <summary>
/// Unlocks the game's achievements by id, such as "force_10000" (10000 shots in the simulator)
/// or "force_watchreplays".
/// </summary>
public class Achievements {
	public static void ForceUnlock (string achievementID) {
		throw new System.NotImplementedException("simulator");
	}
}
