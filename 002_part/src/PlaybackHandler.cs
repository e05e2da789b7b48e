using UnityEngine;
using System.Collections.Generic;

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
	// The round being recorded, on its camera
	[System.NonSerialized]
	private static PlaybackInstance recording;

	// A replay of the recording kept in the storage: the range's countdown puts a PlaybackInstance
	// on its camera to play it
	public static void InitPlayback(PlaybackState state)
	{
		PLAYBACK_isPlayback = true;
		PLAYBACK_currentState = state;
	}

	// The replay is over: the rounds are played again
	public static void EndPlayback()
	{
		PLAYBACK_isPlayback = false;
		PLAYBACK_currentState = PlaybackState.idle;
	}

	/// <summary>
	/// Starts recording the camera for a round of about recordingLength seconds.
	/// </summary>
	public static void InitRecording(Transform cameraTransform, int recordingLength)
	{
		// The samples are taken on the camera itself, with room made for the round's length
		recording = (PlaybackInstance)cameraTransform.gameObject.AddComponent(typeof(PlaybackInstance));
		recording.recordedCamera = cameraTransform;
		recording.cameraRotations = new List<Quaternion>((int)(recordingLength * recording.sampleRate));
		recording.startTime = Time.time;
		PLAYBACK_isRecording = true;
	}

	// Ends the recording and keeps it in the storage's playback, which outlives the range scene:
	// the storage object's own instance takes each round's recording in place of the last
	public static void SaveRecording()
	{
		PLAYBACK_isRecording = false;
		StorageManager storage = StorageManager.Instance;
		PlaybackInstance kept = (PlaybackInstance)storage.GetComponent(typeof(PlaybackInstance));
		if (!kept)
			kept = (PlaybackInstance)storage.gameObject.AddComponent(typeof(PlaybackInstance));
		kept.sampleRate = recording.sampleRate;
		kept.cameraRotations = new List<Quaternion>(recording.cameraRotations);
		kept.releaseTimes = new List<float>(recording.releaseTimes);
		storage.playbackStorage = kept;
	}
}
