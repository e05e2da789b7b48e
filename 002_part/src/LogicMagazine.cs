using UnityEngine;
using System.Collections;

/// <summary>
/// The magazine of the simulated weapon (under Z_MagazineRoot): dragging it out and reloading it.
/// </summary>
[System.Serializable]
public class LogicMagazine : MonoBehaviour {
	// Called every frame of a press on C_Magazine
	public virtual void HandleDown () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual IEnumerator HandleRelease () {
		throw new System.NotImplementedException("simulator");
	}

	// Takes the magazine out, as the tutorial's reload does before HandleRelease
	public virtual void OnMagRemove () {
		throw new System.NotImplementedException("simulator");
	}
}
