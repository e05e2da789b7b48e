using UnityEngine;

/// <summary>
/// A revolver's cylinder: its transform, one chamber per round of capacity and the angle
/// between two chambers. shellName is the ammunition prefab its rounds show.
/// </summary>
[System.Serializable]
public class CylinderProperties {
	public Transform cylinder;
	public int chamberCount;
	public float increment;
	public string shellName;
	// What each chamber holds, and the one lined up with the barrel
	public ChamberState[] chamberStates;
	public int activeChamber;
	private Quaternion restRotation;

	public CylinderProperties (Transform cylinder, int chamberCount, string shellName) {
		this.cylinder = cylinder;

		this.chamberCount = chamberCount;

		// The chambers are spread evenly round the cylinder, so six chambers are 60 degrees apart.
		this.increment = 360f / chamberCount;

		this.shellName = shellName;

		// The weapon comes loaded, and the cylinder's own angle is the first chamber's
		this.restRotation = cylinder.localRotation;
		ResetChamberStates();
	}

	public virtual ChamberState GetActiveChamberState () {
		return chamberStates[activeChamber];
	}

	public virtual void SetActiveChamberState (ChamberState newState) {
		chamberStates[activeChamber] = newState;
	}

	// Moves the active chamber on to the next one
	public virtual void IncrementCylinder () {
		activeChamber = (activeChamber + 1) % chamberCount;
	}

	// Turns the cylinder so the active chamber lines up with the barrel
	public virtual void SetCylinderRotation () {
		// The chambers turn round the cylinder's x axis, as CylinderLogic spins it
		cylinder.localRotation = restRotation * Quaternion.Euler(activeChamber * increment, 0f, 0f);
	}

	// Fills every chamber with a live round after a reload
	public virtual void ResetChamberStates () {
		chamberStates = new ChamberState[chamberCount];
		for (int i = 0; i < chamberCount; i++)
			chamberStates[i] = ChamberState.Loaded;
	}
}
