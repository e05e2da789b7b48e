using UnityEngine;

[System.Serializable]
public class FirstPersonControls: MonoBehaviour {
			[System.NonSerialized]
			static public ControlType controlType;
			public GameObject reticlePrefab;
			public GameObject reticle;
			// Where the camera faced as the controls started, and the view's turn from there
			// (yaw and pitch as the camera's angles read, 0 to 360), kept in the camera bounds
			private Quaternion startRotation;
			private float aimYaw;
			private float aimPitch;

	 public	void  Start (){
	startRotation = transform.localRotation;
	gameObject.AddComponent(typeof(FireControl));
	ClampCameraRotation.Init();
	// Tilt is used only in the marksman range. Control types with no case add no steering
	// component.
	switch (controlType){
		case ControlType.Screen:
		case ControlType.Thumbstick:
			gameObject.AddComponent(typeof(TouchControl));
			break;
		case ControlType.Tilt:
			if(GlobalControl.CURRENTGAMEMODE == GameMode.MarksmanRange){
				gameObject.AddComponent(typeof(SliderControl));
				gameObject.AddComponent(typeof(TiltControl));
			} else gameObject.AddComponent(typeof(TouchControl));
			break;
		case ControlType.ThumbstickSlide:
			gameObject.AddComponent(typeof(SliderControl));
			gameObject.AddComponent(typeof(TouchControl));
			break;
	}
	// The reticle starts hidden. OnDisable destroys it, and Start does not run again to recreate
	// it.
	reticle = Instantiate (reticlePrefab) as GameObject;
	if(reticle) reticle.SetActive(false);
	else Debug.Log("FIRSTPERSONCONTROLS ||--------------- Reticle not instantiated!!!!");
}

	 public	void  OnDisable (){
	Destroy(reticle);
}

	 // Turns the view by turnX degrees to the right and turnY up (down when the Y axis is inverted
	 // in the options); the control components call it with their input. A zero turn still brings
	 // the view within bounds that have narrowed.
	 public virtual void  Turn (float turnX, float turnY){
	if(GlobalControl.INVERTYAXIS) turnY = -turnY;
	float yaw = ClampCameraRotation.ClampRotation(Mathf.Repeat(aimYaw + turnX, 360), ClampCameraRotation.horizontalCameraBounds);
	// The camera's pitch grows downward
	float pitch = ClampCameraRotation.ClampRotation(Mathf.Repeat(aimPitch - turnY, 360), ClampCameraRotation.verticalCameraBounds);
	if(yaw == aimYaw && pitch == aimPitch) return;
	aimYaw = yaw;
	aimPitch = pitch;
	transform.localRotation = startRotation * Quaternion.Euler(aimPitch, aimYaw, 0);
}
	}
