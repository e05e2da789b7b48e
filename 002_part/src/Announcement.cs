using UnityEngine;

/// <summary>
/// The announcer's voice lines; AudioHandler.LoadAnnounce plays one.
/// </summary>
[System.Serializable]

public enum Announcement {
	CountDown = 0,
	NextWaypoint = 1,
	StageFailed = 2,
	ChallengeFailed = 3,
	Platinum = 4,
	FlawlessVictory = 5,
	Promoted = 6
}
