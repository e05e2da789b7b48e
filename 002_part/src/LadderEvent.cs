/*
 * Serializable description of one ladder event: its name, range, game mode, time limit and camera
 * bounds.
 */
using UnityEngine;

[System.Serializable]
public class LadderEvent {
	public string eventName;
	public string eventRange;
	public GameMode rangeMode;
	public float eventTimeLimit;
	public Vector2 eventCameraBounds;
	/// <summary>
	/// The constructor does not set this field, so it stays at its default of 0.
	/// </summary>
	public float eventListIndex;

	public LadderEvent(string eventName, string eventRange, GameMode rangeMode, float eventTimeLimit, Vector2 eventCameraBounds) {
		this.eventName = eventName;
		this.eventRange = eventRange;
		this.rangeMode = rangeMode;
		this.eventTimeLimit = eventTimeLimit;
		this.eventCameraBounds = eventCameraBounds;
	}
}
