using UnityEngine;

/// <summary>
/// The receiver of the simulated weapon: its kind and fire mode, the chamber, the feed flags and
/// the shots a burst allows.
/// </summary>
[System.Serializable]
public class ReceiverProperties {
	public GunSimReceiverLogic logicController;
	public ReceiverType receiverType;
	public FireModes fireMode;
	public ChamberState chamberState;
	public bool hasEmptyFire;
	public bool isFeeding;
	public bool roundFed;
	public int burstLimit;
}
