using UnityEngine;

/// <summary>
/// One step of the simulator tutorial: its text and hint, and the conditions under which it is
/// the current step. Each required*States list holds the states that satisfy its flag.
/// </summary>
[System.Serializable]
public class TutorialStep {
	public string stepText;
	public TutorialStepType stepType;
	public bool requiresAmmo;
	public bool requiresAntiAmmo;
	public bool requireNotFireTap;
	public bool requireRelease;
	public bool requireAntiRelease;
	public bool requiresChamberState;
	public ChamberState[] requiredChamberStates;
	public bool requiresSlideState;
	public SlidePosition[] requiredSlideStates;
	public bool requiresHammerState;
	public HingeState[] requiredHammerStates;
}
