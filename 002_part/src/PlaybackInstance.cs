using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Added to the main camera when a round starts as a replay (SpawnedRangeHandler's countdown).
/// </summary>
[System.Serializable]
public class PlaybackInstance : MonoBehaviour
{
	// The recording: the camera's rotation sampleRate times a second from the round's start, and
	// the times from the start at which the finger left the fire button
	public float sampleRate = 30f;
	public List<Quaternion> cameraRotations = new List<Quaternion>();
	public List<float> releaseTimes = new List<float>();
	[System.NonSerialized]
	public Transform recordedCamera;
	[System.NonSerialized]
	public float startTime;
	// A replay: the recording it plays on this camera and the next of its releases
	[System.NonSerialized]
	private PlaybackInstance replayed;
	[System.NonSerialized]
	private int nextRelease;
	[System.NonSerialized]
	private bool fingerWasDown;

	// Added for a replay, it plays the recording kept in the storage from the countdown on, as the
	// recording was taken from the countdown on
	public virtual void Awake()
	{
		if (!PlaybackHandler.PLAYBACK_isPlayback)
			return;
		replayed = StorageManager.Instance.playbackStorage;
		startTime = Time.time;
	}

	// A replay goes on with the frame, before the round's own steps, as the player's input did
	public virtual void Update()
	{
		if (replayed)
			Replay();
	}

	// While the round is recorded, a sample is kept for every step of sampleRate passed, and the
	// lift of a finger from the fire button (what fires the gun) is noted
	public virtual void LateUpdate()
	{
		if (!recordedCamera || !PlaybackHandler.PLAYBACK_isRecording)
			return;
		while (cameraRotations.Count <= (Time.time - startTime) * sampleRate)
			cameraRotations.Add(recordedCamera.rotation);
		RangeGunHandler gun = GlobalControl.CURRENTGUNHANDLER;
		bool fingerDown = gun && gun.fireButton && gun.fireButton.IsFingerDown();
		if (fingerWasDown && !fingerDown)
			releaseTimes.Add(Time.time - startTime);
		fingerWasDown = fingerDown;
	}

	// The camera turns as it was recorded, and each release comes to the gun in the frame it was
	// made in (half a frame either way)
	public virtual void Replay()
	{
		float elapsed = Time.time - startTime;
		int sample = Mathf.Min((int)(elapsed * replayed.sampleRate), replayed.cameraRotations.Count - 1);
		if (sample >= 0)
			transform.rotation = replayed.cameraRotations[sample];
		while (nextRelease < replayed.releaseTimes.Count && replayed.releaseTimes[nextRelease] <= elapsed + Time.deltaTime * 0.5f)
		{
			nextRelease++;
			GlobalControl.CURRENTGUNHANDLER.ReplayRelease();
		}
	}
}
