using UnityEngine;
using System.Collections;

/// <summary>
/// The slide or bolt of the simulated weapon (under Z_SlideRoot): dragging it back and letting it
/// run home, the slide release, and the bolt callbacks of the charge animation.
/// </summary>
[System.Serializable]
public class LogicSlide : MonoBehaviour {
	private SlideSpecific _slide;
	private ReceiverProperties _receiver;
	private SimWeaponManager controller_weaponManager;
	private SimManager controller_simManager;

	// How far the slide runs back (along world z, which the hit point's x holds) and which way
	private float slideTravel;
	private float slideDirection;

	// The slide release lever and its angle when it holds the slide back (optional)
	private Transform releaseLever;
	private Quaternion releaseRestRotation;
	private Quaternion releaseEngagedRotation;

	// The drag of the current press: where it started, how far back the slide is (0 to 1) and
	// whether it reached the back
	private bool dragging;
	private float dragOffset;
	private float dragStart;
	private float dragPosition;
	private bool boltExtended;

	public virtual void Start () {
		controller_weaponManager = (SimWeaponManager) gameObject.GetComponent(typeof(SimWeaponManager));
		controller_simManager = (SimManager) gameObject.GetComponent(typeof(SimManager));
		_slide = controller_weaponManager.slideClass;
		_receiver = controller_weaponManager.receiverProperties;

		Transform root = GameObject.Find("Z_SlideRoot").transform;
		Vector3 rest = root.Find("Z_Slide").position;
		Vector3 extended = root.Find("Z_SlideExtended").position;
		slideTravel = Mathf.Abs(extended.z - rest.z);
		slideDirection = Mathf.Sign(extended.z - rest.z);

		GameObject lever = GameObject.Find("Z_SlideRelease");
		if (lever) {
			releaseLever = lever.transform;
			releaseRestRotation = releaseLever.rotation;
			releaseEngagedRotation = GameObject.Find("Z_SlideReleaseEngaged").transform.rotation;
		}
	}

	// Called every frame of a press on C_Slide or C_SlideRelease, with the name of the trigger hit
	public virtual void HandleDown (string triggerHit) {
		if (triggerHit == "C_SlideRelease") {
			// A tap on the release lets a slide that is held back run home
			controller_simManager.LockInputUntilRelease();
			if (_slide.releaseEngaged)
				StartCoroutine(ReturnSlide(1f, true));
			return;
		}
		// The safety can lock the slide
		if (_slide.locked)
			return;

		float hitPoint = controller_simManager.GetTriggerHitPoint().x;
		// The first call of a drag takes the hit as the reference, and so does a finger that slid
		// off and back; a slide held back starts at the back
		if (!SimManager.OFFSETDONE) {
			SimManager.OFFSETDONE = true;
			dragOffset = hitPoint;
			if (dragging) {
				dragStart = dragPosition;
			} else {
				dragging = true;
				dragStart = _slide.position == SlidePosition.Extended ? 1f : 0f;
				boltExtended = _slide.position == SlidePosition.Extended;
			}
		}
		dragPosition = Mathf.Clamp01(dragStart + (hitPoint - dragOffset) * slideDirection / slideTravel);
		controller_weaponManager.PlaySlideAnimationAtPosition(dragPosition, true);

		if (dragPosition >= 1f) {
			if (!boltExtended)
				OnBoltExtend();
		} else {
			_slide.position = SlidePosition.Moving;
		}
	}

	public virtual IEnumerator HandleRelease () {
		if (!dragging)
			yield break;
		dragging = false;
		// An open bolt pulled back stays back, caught by the sear, until the trigger lets it go
		if (boltExtended && _receiver.receiverType == ReceiverType.OpenBolt)
			yield break;
		// Pulled back over an empty magazine, a slide with a release stays held back
		if (boltExtended && releaseLever && controller_weaponManager.GetAmmo() <= 0) {
			HandleSlideRelease();
			yield break;
		}
		yield return StartCoroutine(ReturnSlide(dragPosition, boltExtended));
	}

	// Lets the slide run home from a point of its travel; a slide that reached the back chambers
	// the next round on the way
	private IEnumerator ReturnSlide (float fromPosition, bool cycled) {
		controller_simManager.LockInput(true);
		controller_weaponManager.AnimateLerpSlideReturn(fromPosition);
		yield return StartCoroutine(controller_simManager.AnimationWait(SimWeaponManager.WEAPON));
		if (cycled) {
			OnBoltReturn();
		} else {
			_slide.position = SlidePosition.Returned;
		}
		controller_simManager.LockInput(false);
	}

	public virtual void ForceSlidePosition (SlidePosition newPosition) {
		_slide.position = newPosition;
		controller_weaponManager.PlaySlideAnimationAtPosition(newPosition == SlidePosition.Extended ? 1f : 0f, true);
	}

	// Engages the slide release: the slide is held back, as after the last round
	public virtual void HandleSlideRelease () {
		_slide.releaseEngaged = true;
		ForceSlidePosition(SlidePosition.Extended);
		if (releaseLever)
			releaseLever.rotation = releaseEngagedRotation;
		controller_weaponManager.PlaySlideLockSound();
		if (GlobalControl.debugDisplay)
			Debug.Log("Slide held back by the release");
	}

	// The charge animation has pulled the bolt fully back
	public virtual void OnBoltExtend () {
		boltExtended = true;
		_slide.position = SlidePosition.Extended;
		_slide.boltCycled = true;
		// The round or case in the chamber comes out, and the hammer is cocked
		controller_weaponManager.HandleShellEjection();
		if (controller_weaponManager.hammerClass.logicController)
			controller_weaponManager.hammerClass.logicController.ForceHammerState(HingeState.Down);
		controller_weaponManager.PlaySlideSound();
		if (GlobalControl.debugDisplay)
			Debug.Log("Slide back, chamber " + _receiver.chamberState);
	}

	// The charge animation has let the bolt return
	public virtual void OnBoltReturn () {
		_slide.position = SlidePosition.Returned;
		_slide.releaseEngaged = false;
		if (releaseLever)
			releaseLever.rotation = releaseRestRotation;
		// The bolt strips the next round from the magazine into the chamber
		controller_weaponManager.ChamberRound();
		controller_weaponManager.PlaySlideSound();
		if (GlobalControl.debugDisplay)
			Debug.Log("Slide home, chamber " + _receiver.chamberState + ", " + controller_weaponManager.GetAmmo() + " in the magazine");
	}
}
