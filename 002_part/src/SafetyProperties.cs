using UnityEngine;

/// <summary>
/// The safety of the simulated weapon: whether it is on, the slide position it needs to move
/// (Void for any), what each lever position does, and the toggle sound.
/// </summary>
[System.Serializable]
public class SafetyProperties {
	public LogicSafety logicController;
	public bool safetyEngaged;
	public SlidePosition requiredSlidePosition;
	public SafetyFunctions[] safetyStates;
	public AudioClip toggleSound;
}
