using UnityEngine;

/// <summary>
/// The slide or bolt of the simulated weapon: its position and locks, the slide release, the bolt
/// lever and the slide sounds.
/// </summary>
[System.Serializable]
public class SlideSpecific {
	public LogicSlide logicController;
	public SlidePosition position;
	public bool releaseEngaged;
	public bool slideLocked;
	public bool locked;
	public bool boltCycled;
	public HingeState leverState;
	public AudioClip soundExtended;
	public AudioClip soundReturned;
	public AudioClip soundLocked;
}
