using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Added to the main camera when a round starts as a replay (SpawnedRangeHandler's countdown).
/// </summary>
[System.Serializable]
public class PlaybackInstance : MonoBehaviour
{
	// The recording: the camera's rotation sampleRate times a second from the round's start
	public float sampleRate = 30f;
	public List<Quaternion> cameraRotations = new List<Quaternion>();
	[System.NonSerialized]
	public Transform recordedCamera;
	[System.NonSerialized]
	public float startTime;

	// While the round is recorded, a sample is kept for every step of sampleRate passed
	public virtual void LateUpdate()
	{
		if (!recordedCamera || !PlaybackHandler.PLAYBACK_isRecording)
			return;
		while (cameraRotations.Count <= (Time.time - startTime) * sampleRate)
			cameraRotations.Add(recordedCamera.rotation);
	}
}
