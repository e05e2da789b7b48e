using UnityEngine;

/// <summary>
/// Fire input of the first-person range controls; added by FirstPersonControls. The range gun's
/// fire pad aims while the finger rests on it and fires when it lifts (the pad calls the gun's
/// HandleRelease): while it rests, the reticle of FirstPersonControls shows where the shot will
/// go, on what the centre of the view finds.
/// </summary>
[System.Serializable]
public class FireControl : MonoBehaviour {
	// How far out the reticle stands when the centre of the view finds nothing
	public float reticleDistance = 50f;

	private FirstPersonControls controls;

	public virtual void Start () {
		controls = (FirstPersonControls)GetComponent(typeof(FirstPersonControls));
	}

	public virtual void Update () {
		RangeGunHandler gun = GlobalControl.CURRENTGUNHANDLER;
		if (!controls.reticle)
			return;
		bool aiming = gun && gun.fireButton && gun.fireButton.IsFingerDown() && GlobalControl.CONTROLSENABLED;
		controls.reticle.SetActive(aiming);
		if (!aiming)
			return;
		// The gun shoots through the centre of the main camera's view
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
			controls.reticle.transform.position = hit.point;
		else
			controls.reticle.transform.position = ray.origin + ray.direction * reticleDistance;
	}
}
