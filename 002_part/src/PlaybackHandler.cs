using UnityEngine;

/// <summary>
/// Records a round for replays and challenges, and holds whether the current round is a replay,
/// a challenge or being recorded.
/// </summary>
[System.Serializable]
public class PlaybackHandler {
	[System.NonSerialized]
	public static bool PLAYBACK_isPlayback;
	[System.NonSerialized]
	public static bool PLAYBACK_isChallenge;
	[System.NonSerialized]
	public static bool PLAYBACK_isRecording;
	[System.NonSerialized]
	public static PlaybackState PLAYBACK_currentState;

	/// <summary>
	/// Starts recording the camera for a round of about recordingLength seconds.
	/// </summary>
	public static void InitRecording(Transform cameraTransform, int recordingLength)
	{
		throw new System.NotImplementedException("range");
	}

	public static void SaveRecording()
	{
		throw new System.NotImplementedException("range");
	}
}
