using UnityEngine;

/// <summary>
/// Touch aiming of the first-person range controls; added by FirstPersonControls. The range's
/// aiming stick (the Joystick set up as a joystick) turns the view while it is pushed: the further
/// out, the faster, at the speed the options' joystick sensitivity sets.
/// </summary>
[System.Serializable]
public class TouchControl : MonoBehaviour {
	// Degrees a second at full push, with the sensitivity slider in the middle
	public Vector2 rotationSpeed = new Vector2(60f, 40f);

	private FirstPersonControls controls;
	private Joystick stick;

	public virtual void Start () {
		controls = (FirstPersonControls)GetComponent(typeof(FirstPersonControls));
	}

	public virtual void Update () {
		// The stick comes with the range's gun, which spawns after the scene
		if (!stick)
			stick = FindStick();
		// Outside the round the controls are locked
		if (!stick || GlobalControl.CONTROLSLOCK)
			return;
		// The sensitivity slider runs from half to one and a half times the speed
		Vector2 push = stick.GetJoystickPosition() * (0.5f + GlobalControl.JOYSTICK_SENSITIVITY) * Time.deltaTime;
		controls.Turn(push.x * rotationSpeed.x, push.y * rotationSpeed.y);
	}

	// The range's aiming stick: the Joystick that is a joystick, not a button
	public static Joystick FindStick () {
		foreach (Joystick pad in FindObjectsOfType(typeof(Joystick)))
			if (pad.controlType == TouchControlType.joystick && !pad.isFireButton)
				return pad;
		return null;
	}
}
