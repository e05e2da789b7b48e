/*
 * Adds a SliderControl and a TiltControl to this object on start. Each frame until one is found,
 * it looks for an object tagged Gun and keeps its RangeGunHandler.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FirstPersonControlTilt: MonoBehaviour {
			public Transform cameraPivot;
			private Camera controlCamera;
			private float defaultZoom = 45.0f;
			public Vector2 rotationSpeed = new Vector2(20,15);
			public float tiltPositiveYAxis = 0.6f;
			public float tiltNegativeYAxis = 0.4f;
			public float tiltXAxisMinimum = 0.1f;
			private Transform thisTransform;
			private CharacterController character;
			private Vector3 cameraVelocity;

			 public Joystick reloadPad;
			 public Joystick sightPad;
			 public Joystick firePad;
			 public Joystick breathPad;

			public bool controlsEnabled = false;
			private RangeGunHandler gunHandler;
			private float editCamMaxX = 360.0f;
			private float editCamMaxY = 60.0f;
			private float editCamSensitivity = 1.0f;
			private float editRotationX;
			private float editRotationY;
			
			private Camera UICam;

	 public	void  Start (){
	gameObject.AddComponent(typeof(SliderControl));
	gameObject.AddComponent(typeof(TiltControl));
}

	public	void  Update (){
	// If the Gun object has no RangeGunHandler, gunHandler stays null and the search repeats every
	// frame.
	if(!gunHandler && GameObject.FindWithTag("Gun")) gunHandler = GameObject.FindWithTag("Gun").GetComponent(typeof(RangeGunHandler)) as RangeGunHandler;
}
	}
