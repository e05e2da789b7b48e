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

	public CylinderProperties (Transform cylinder, int chamberCount, string shellName) {
		this.cylinder = cylinder;

		this.chamberCount = chamberCount;

		// The chambers are spread evenly round the cylinder, so six chambers are 60 degrees apart.
		this.increment = 360f / chamberCount;

		this.shellName = shellName;
	}

	public virtual ChamberState GetActiveChamberState () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void SetActiveChamberState (ChamberState newState) {
		throw new System.NotImplementedException("simulator");
	}

	// Moves the active chamber on to the next one
	public virtual void IncrementCylinder () {
		throw new System.NotImplementedException("simulator");
	}

	// Turns the cylinder so the active chamber lines up with the barrel
	public virtual void SetCylinderRotation () {
		throw new System.NotImplementedException("simulator");
	}

	// Fills every chamber with a live round after a reload
	public virtual void ResetChamberStates () {
		throw new System.NotImplementedException("simulator");
	}
}
