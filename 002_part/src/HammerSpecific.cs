using UnityEngine;

/// <summary>
/// The hammer of the simulated weapon: its state, double action, the safety's lock and
/// disengagement, half-cock and the cock sound.
/// </summary>
[System.Serializable]
public class HammerSpecific {
	public LogicHammer logicController;
	public HingeState hammerState;
	public bool doubleAction;
	public bool locked;
	public bool disengaged;
	public bool canHalfCock;
	public AudioClip cockSound;
}
