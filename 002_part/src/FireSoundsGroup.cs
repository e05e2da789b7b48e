using UnityEngine;

/// <summary>
/// A simulated weapon's shot sounds: the shot, the suppressed shot, the dry click and the extra
/// sound of the last shot; pitchVariation is the random pitch spread of a shot.
/// </summary>
[System.Serializable]
public class FireSoundsGroup {
	public AudioClip fire;
	public AudioClip suppressed;
	public AudioClip empty;
	public AudioClip emptyFireSound;
	public float pitchVariation;
}
