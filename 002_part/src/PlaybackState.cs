using UnityEngine;

/// <summary>
/// Where a replay comes from; idle when no replay or challenge is running.
/// </summary>
[System.Serializable]

public enum PlaybackState {
	idle = 0,
	replayFromGame = 1,
	replayChallenge = 2,
	replyToChallenge = 3
}
