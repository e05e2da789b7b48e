using UnityEngine;
using System.Collections;

/// <summary>
/// The showcase and simulator camera: orbit with inertia round the weapon, pinch and tap zoom,
/// two-finger pan, collision, and the camera placements of the upgrade screens.
/// </summary>
[System.Serializable]
public class SimCameraControls : MonoBehaviour {
	public virtual void RotatePivot () {
		throw new System.NotImplementedException("simulator");
	}

	// Lets the orbit run on and slow down after the finger lifts
	public virtual void SlowPivotRotation () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void CameraCollision () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual bool CheckIfZoomedOut () {
		throw new System.NotImplementedException("simulator");
	}

	// Stops any orbit motion at once
	public virtual void KillInertia () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void OrbitView (Vector2 deltaPosition) {
		throw new System.NotImplementedException("simulator");
	}

	// Whether the change in distance between two fingers counts as a pinch
	public virtual bool CheckForPinch (float touchDelta) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void PinchZoom (float touchDelta) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void HandleCameraPan (Vector2 panCentre, Vector2 deltaPosition) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual IEnumerator TapZoom () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual IEnumerator OnZoomComplete () {
		throw new System.NotImplementedException("simulator");
	}

	// The side of the weapon the camera looks at
	public virtual Direction GetActiveSide () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void UpdateCameraForMode (ModMode mode) {
		throw new System.NotImplementedException("simulator");
	}
}
