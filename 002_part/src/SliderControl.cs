using UnityEngine;

/// <summary>
/// Slider input of the first-person range controls; added by FirstPersonControls (with the
/// thumbstick when the options' snipe slider is on, and with tilt in the marksman range). A finger
/// slid across the screen away from the pads turns the view with it, for fine aiming.
/// </summary>
[System.Serializable]
public class SliderControl : MonoBehaviour {
	// Degrees for each pixel the finger slides, with the sensitivity slider in the middle
	public Vector2 rotationSpeed = new Vector2(0.1f, 0.1f);

	private FirstPersonControls controls;

	public virtual void Start () {
		controls = (FirstPersonControls)GetComponent(typeof(FirstPersonControls));
	}

	public virtual void Update () {
		if (GlobalControl.CONTROLSLOCK)
			return;
		Object[] pads = FindObjectsOfType(typeof(Joystick));
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase != TouchPhase.Moved || OnPad(pads, touch.position))
				continue;
			// The sensitivity slider runs from half to one and a half times the speed
			Vector2 slide = touch.deltaPosition * (0.5f + GlobalControl.JOYSTICK_SENSITIVITY);
			controls.Turn(slide.x * rotationSpeed.x, slide.y * rotationSpeed.y);
		}
	}

	// Whether a touch at position lies in one of the pads' touch zones
	private static bool OnPad (Object[] pads, Vector2 position) {
		foreach (Joystick pad in pads)
			if (pad.touchZone.Contains(position))
				return true;
		return false;
	}
}
