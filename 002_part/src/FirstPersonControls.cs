using UnityEngine;

[System.Serializable]
public class FirstPersonControls: MonoBehaviour {
			[System.NonSerialized]
			static public ControlType controlType;
			public GameObject reticlePrefab;
			public GameObject reticle;

	 public	void  Start (){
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
	}
