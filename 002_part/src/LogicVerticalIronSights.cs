/*
 * Toggles a named iron-sight object between its starting X rotation and the X rotation of a named
 * marker object, animating over frames in a coroutine. Start must run before HandleDown, which
 * locks input and flips the sights to whichever orientation they are not in.
 */
using System.Collections;
using UnityEngine;

public class LogicVerticalIronSights : MonoBehaviour
{
	private SimWeaponManager controller_weaponManager;
	private SimManager controller_simManager;
	private Transform ironSights;
	private Vector3 SightsUpRot;
	private Vector3 sightsResetRot;

	private bool sightsAreVertical;
	private bool sightsAreAnimating;
	private float threshold = .025f;
	private float rotateSpeed = 3.0f;

	void Start () {
		controller_weaponManager = this.gameObject.GetComponent<SimWeaponManager>();
		controller_simManager = this.gameObject.GetComponent<SimManager>();
		// GameObject.Find returns null when no object has this name, so reading .transform then
		// throws.
		ironSights = GameObject.Find("Z_IronSight").transform;
		SightsUpRot = GameObject.Find("Z_IronSightUpRot").transform.localEulerAngles;
		// The angle at Start becomes the "down" target, so the sights must be lowered when this
		// runs.
		sightsResetRot = ironSights.localEulerAngles;
		Debug.Log(" sightsResetRot is " + sightsResetRot);
	}

	public IEnumerator HandleDown() {
		Debug.Log("HandleDown Called");
		// Ignores presses while an animation runs, so two coroutines never drive the rotation at
		// once.
		if (sightsAreAnimating) {
			yield break;
		}
		controller_simManager.LockInputUntilRelease();
		sightsAreAnimating = true;
		float startTime = Time.time;
		Debug.Log("Starting lerp current rot is " + ironSights.localEulerAngles.x);
		/*Lerp the weapon axis vertically*/
		if (sightsAreVertical)
		{
			Debug.Log(" our delta is " + Mathf.Abs(Mathf.DeltaAngle ( ironSights.localEulerAngles.x, sightsResetRot.x )));
			while (Mathf.Abs(Mathf.DeltaAngle ( ironSights.localEulerAngles.x, sightsResetRot.x )) > threshold) {
				// t reaches 1 after about 1/3 s at rotateSpeed 3. LerpAngle clamps t, so the angle
				// then equals the target and the loop ends. The lerp starts from the stored
				// endpoint, not the current angle.
				float angle = Mathf.LerpAngle(SightsUpRot.x, sightsResetRot.x,(Time.time - startTime) * rotateSpeed);
				Vector3 rotation = ironSights.localEulerAngles;
				rotation.x = angle;
				ironSights.localEulerAngles = rotation;
				Debug.Log(" lerping down, currently at " + ironSights.localEulerAngles.x);
				yield return null;
			}
			// Snaps to the exact target, removing the up-to-0.025-degree residue left by the
			// threshold check.
			Vector3 resetRotation = ironSights.localEulerAngles;
			resetRotation.x = sightsResetRot.x;
			ironSights.localEulerAngles = resetRotation;
			sightsAreVertical = false;
		}
		else {
			while (Mathf.Abs(Mathf.DeltaAngle ( ironSights.localEulerAngles.x, SightsUpRot.x )) > threshold) {
				float angle = Mathf.LerpAngle(sightsResetRot.x, SightsUpRot.x, (Time.time - startTime) * rotateSpeed);
				Vector3 rotation = ironSights.localEulerAngles;
				rotation.x = angle;
				ironSights.localEulerAngles = rotation;
				Debug.Log(" lerping up, currently at" + ironSights.localEulerAngles.x);
				yield return null;
			}
			Vector3 upRotation = ironSights.localEulerAngles;
			upRotation.x = SightsUpRot.x;
			ironSights.localEulerAngles = upRotation;
			sightsAreVertical = true;
		}
		Debug.Log("Finished lerp");
		sightsAreAnimating = false;
	}
}
