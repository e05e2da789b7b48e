using UnityEngine;
using System.Collections;

/// <summary>
/// The menu's weapon showcase (the "SimulatorHandler" prefab): its modes, the idle switch to the
/// animated view, the simulator background, and screenshots.
/// </summary>
[System.Serializable]
public class ShowcaseHandler : MonoBehaviour {
	public bool isTakingScreenShot;

	// Called by the SimManager of each weapon loaded into the showcase
	public virtual void LinkSimHandler (SimManager simHandler) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void ChangeShowcaseMode (ShowcaseMode newMode) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void ReturnToPreviousMode () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual bool IsShowcaseTrackingTime () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void SetShowcaseSceneActive (bool active) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void TurnOnSimBackground () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void CaptureScreen () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual IEnumerator TriggerScreenshotPopUp () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void DestroyShowcaseHandler () {
		throw new System.NotImplementedException("simulator");
	}
}
