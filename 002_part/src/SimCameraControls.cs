using UnityEngine;
using System.Collections;

/// <summary>
/// The showcase and simulator camera: orbit with inertia round the weapon, pinch and tap zoom,
/// two-finger pan, collision, and the camera placements of the upgrade screens.
/// </summary>
[System.Serializable]
public class SimCameraControls : MonoBehaviour {
	// Orbit: degrees turned for each pixel of drag, how fast the spin dies after release, pitch limits
	public float orbitSpeed = 0.3f;
	public float inertiaDamping = 4f;
	public float minPitch = -30f;
	public float maxPitch = 70f;

	// Zoom: the camera's distance from the pivot, between the near and far limits
	public float nearDistance = 0.4f;
	public float farDistance = 1.2f;
	public float pinchThreshold = 2f; // Pixels the fingers' distance must change by to count as a pinch
	public float pinchSpeed = 0.004f; // Distance for each pixel of pinch
	public float tapZoomDistance = 0.6f;
	public float tapZoomTime = 0.3f;

	// Pan: how far the pivot may move from the weapon's centre (its parent's origin)
	public Vector3 panLimits = new Vector3(0.1f, 0.15f, 0.4f);

	// Height of the showcase floor, which the camera stays above
	public float floorHeight = -0.35f;

	// Views of the upgrade screens: pivot angles and camera distance
	public Vector3 attachAngles = new Vector3(0f, -90f, 0f);
	public float attachDistance = 1.2f;
	public Vector3 ammoAngles = new Vector3(-15f, -120f, 0f);
	public float ammoDistance = 0.7f;

	private Camera viewCamera;
	private Transform pivot;
	private Vector2 orbitVelocity; // Yaw and pitch degrees a frame, kept after release as inertia

	public virtual void Awake () {
		// The showcase camera sits on a pivot that turns round the weapon
		viewCamera = Camera.main;
		pivot = viewCamera.transform.parent;
	}

	public virtual void RotatePivot () {
		// Yaw turns freely, pitch stays within its limits
		Vector3 angles = pivot.localEulerAngles;
		float pitch = Mathf.Clamp(Mathf.DeltaAngle(0f, angles.x) - orbitVelocity.y, minPitch, maxPitch);
		pivot.localEulerAngles = new Vector3(pitch, angles.y + orbitVelocity.x, 0f);
	}

	// Lets the orbit run on and slow down after the finger lifts
	public virtual void SlowPivotRotation () {
		orbitVelocity = Vector2.Lerp(orbitVelocity, Vector2.zero, inertiaDamping * Time.deltaTime);
	}

	public virtual void CameraCollision () {
		// Where the camera would dip below the floor, the pivot tilts up until it rests on it
		float distance = -viewCamera.transform.localPosition.z;
		float lowestPitch = Mathf.Asin(Mathf.Clamp((floorHeight - pivot.position.y) / distance, -1f, 1f)) * Mathf.Rad2Deg;
		Vector3 angles = pivot.localEulerAngles;
		if (Mathf.DeltaAngle(0f, angles.x) < lowestPitch) pivot.localEulerAngles = new Vector3(lowestPitch, angles.y, angles.z);
	}

	public virtual bool CheckIfZoomedOut () {
		return -viewCamera.transform.localPosition.z >= farDistance - 0.01f;
	}

	// Stops any orbit motion at once
	public virtual void KillInertia () {
		orbitVelocity = Vector2.zero;
	}

	public virtual void OrbitView (Vector2 deltaPosition) {
		// Dragging turns the weapon with the finger: right moves the camera left, up moves it down
		orbitVelocity = deltaPosition * orbitSpeed;
	}

	// Whether the change in distance between two fingers counts as a pinch
	public virtual bool CheckForPinch (float touchDelta) {
		return Mathf.Abs(touchDelta) > pinchThreshold;
	}

	public virtual void PinchZoom (float touchDelta) {
		// Fingers apart bring the camera in, together take it out
		SetDistance(-viewCamera.transform.localPosition.z - touchDelta * pinchSpeed);
	}

	public virtual void HandleCameraPan (Vector2 panCentre, Vector2 deltaPosition) {
		// The weapon follows the fingers: at the pivot's distance a pixel spans this much (the same
		// anywhere on the screen, so the centre between the fingers makes no difference)
		Transform cameraTransform = viewCamera.transform;
		float unitsPerPixel = 2f * -cameraTransform.localPosition.z * Mathf.Tan(viewCamera.fieldOfView * 0.5f * Mathf.Deg2Rad) / Screen.height;
		pivot.position -= cameraTransform.TransformDirection(new Vector3(deltaPosition.x, deltaPosition.y, 0f)) * unitsPerPixel;
		Vector3 position = pivot.localPosition;
		pivot.localPosition = new Vector3(Mathf.Clamp(position.x, -panLimits.x, panLimits.x), Mathf.Clamp(position.y, -panLimits.y, panLimits.y), Mathf.Clamp(position.z, -panLimits.z, panLimits.z));
	}

	public virtual IEnumerator TapZoom () {
		// Eases in from the current distance to the near view
		float startDistance = -viewCamera.transform.localPosition.z;
		for (float t = 0f; t < tapZoomTime; t += Time.deltaTime) {
			float progress = t / tapZoomTime;
			SetDistance(Mathf.Lerp(startDistance, tapZoomDistance, progress * (2f - progress)));
			yield return null;
		}
		SetDistance(tapZoomDistance);
	}

	public virtual IEnumerator OnZoomComplete () {
		// A zoom that ends right out in Photo mode goes back to the lobby
		if (GlobalControl.SHOWCASEMODE == ShowcaseMode.Photo && CheckIfZoomedOut())
			((ShowcaseHandler) GameObject.Find("SimulatorHandler(Clone)").GetComponent(typeof(ShowcaseHandler))).ChangeShowcaseMode(ShowcaseMode.Lobby);
		yield break;
	}

	// The side of the weapon the camera looks at
	public virtual Direction GetActiveSide () {
		// The weapon lies along z: a negative yaw puts the camera on +x, facing its right side
		return Mathf.DeltaAngle(0f, pivot.localEulerAngles.y) < 0f ? Direction.Right : Direction.Left;
	}

	public virtual void UpdateCameraForMode (ModMode mode) {
		// The upgrade screens show the whole weapon, or the magazine side for ammunition, centred
		pivot.localPosition = Vector3.zero;
		if (mode == ModMode.Ammo) {
			pivot.localEulerAngles = ammoAngles;
			SetDistance(ammoDistance);
		} else {
			pivot.localEulerAngles = attachAngles;
			SetDistance(attachDistance);
		}
	}

	// Puts the camera on the pivot's axis at a distance between the zoom limits
	private void SetDistance (float distance) {
		viewCamera.transform.localPosition = new Vector3(0f, 0f, -Mathf.Clamp(distance, nearDistance, farDistance));
	}
}
