using UnityEngine;

/// <summary>
/// Tilt aiming of the first-person range controls; added by FirstPersonControls. Tilting the
/// device from the way it was held as the range came up turns the view: the further, the faster,
/// at the speed the options' accelerometer sensitivity sets. The screen is kept awake meanwhile,
/// since a player aiming by tilt may not touch it for a while.
/// </summary>
[System.Serializable]
public class TiltControl : MonoBehaviour {
	// Degrees a second for a tilt of one g, with the sensitivity slider in the middle
	public Vector2 rotationSpeed = new Vector2(60f, 40f);
	// Smaller tilts leave the view still
	public float tiltMinimum = 0.1f;

	private FirstPersonControls controls;
	private Vector3 neutral;

	public virtual void Start () {
		controls = (FirstPersonControls)GetComponent(typeof(FirstPersonControls));
		neutral = Input.acceleration;
		UtilsHandler.ToggleScreenTimeOut(true);
	}

	public virtual void Update () {
		if (GlobalControl.CONTROLSLOCK)
			return;
		// Tilting the right edge down turns right, the top edge back looks up
		Vector3 tilt = Input.acceleration - neutral;
		if (Mathf.Abs(tilt.x) < tiltMinimum)
			tilt.x = 0f;
		if (Mathf.Abs(tilt.y) < tiltMinimum)
			tilt.y = 0f;
		// The sensitivity slider runs from half to one and a half times the speed
		float speed = (0.5f + GlobalControl.ACCEL_SENSITIVITY) * Time.deltaTime;
		controls.Turn(tilt.x * rotationSpeed.x * speed, tilt.y * rotationSpeed.y * speed);
	}

	public virtual void OnDestroy () {
		UtilsHandler.ToggleScreenTimeOut(false);
	}
}
