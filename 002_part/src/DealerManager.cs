using System.Collections;
using UnityEngine;

/// <summary>
/// The dealer showroom on the "Dealer/Dealer" prefab: weapon cases, fullscreen view and exit.
/// DealerInputManager beside it turns touches into these calls.
/// </summary>
[System.Serializable]
public class DealerManager : MonoBehaviour {
	private bool isFullscreen;
	private bool isWithinFirstRun;

	public virtual bool GetFullscreenState() {
		return isFullscreen;
	}

	// Switches the showroom in or out of fullscreen over several frames
	public virtual IEnumerator ToggleFullscreen() {
		throw new System.NotImplementedException("controls");
	}

	// A double tap on the showroom
	public virtual void HandleTap() {
		throw new System.NotImplementedException("controls");
	}

	public virtual void NextCase() {
		throw new System.NotImplementedException("controls");
	}

	public virtual void PrevCase() {
		throw new System.NotImplementedException("controls");
	}

	// angleDeg is the camera pitch in degrees, 352 to 374
	public virtual void TiltFOV(float angleDeg) {
		throw new System.NotImplementedException("controls");
	}

	public virtual bool GetIsWithinFirstRun() {
		return isWithinFirstRun;
	}

	public virtual void ExitDealer() {
		throw new System.NotImplementedException("controls");
	}
}
