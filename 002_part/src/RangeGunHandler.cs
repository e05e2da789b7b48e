using UnityEngine;
using System.Collections;

/// <summary>
/// The player's gun on a range (the object tagged Gun): firing, sighting, the magazine, the
/// suppressor, and the sounds and effects its animation events ask for.
/// </summary>
[System.Serializable]
public class RangeGunHandler : MonoBehaviour {
	// Rounds left in the magazine
	[System.NonSerialized]
	public static int ammo;
	public int maxMagCapacity;
	public bool isSighted;

	// The fire button (a Joystick set up as one) and the model's animation: its fire clip flashes the
	// muzzle and ejects the case, its reload clip's MagIn event fills the magazine
	public Joystick fireButton;
	public Animation weaponAnimation;
	public string animationFire;
	public string animationReload;

	public FireSoundsGroup fireSounds;
	public AudioClip soundMagIn;
	public AudioClip soundMagOut;
	public AudioClip soundMagBump;
	public AudioClip soundSlideExtended;
	public AudioClip soundSlideReturned;

	// Through the sights the camera's view narrows by sightZoom; the gun takes sightTime seconds to
	// come up or go down
	public float sightZoom = 1.5f;
	public float sightTime = 0.2f;

	private bool fingerWasDown;
	private bool isSuppressed;
	private float defaultFOV;
	private SimShellManager shellManager;
	private SimPSManager psManager;
	private AudioSource[] audioSources;
	private int audioIndex;

	public virtual void Awake () {
		shellManager = (SimShellManager)GetComponent(typeof(SimShellManager));
		psManager = (SimPSManager)GetComponent(typeof(SimPSManager));
		audioSources = GetComponents<AudioSource>();
		defaultFOV = Camera.main.fieldOfView;
	}

	// Whether the fire button's finger is down as this frame ends: the next frame's release fires
	public virtual void LateUpdate () {
		fingerWasDown = fireButton && fireButton.IsFingerDown();
	}

	// Fires the gun; the fire button calls it when released
	public virtual void HandleRelease () {
		// The button calls this on every frame without a finger: only the lift of one fires, and
		// only while the round runs
		if (!fingerWasDown)
			return;
		fingerWasDown = false;
		if (!GlobalControl.CONTROLSENABLED || !GlobalControl.CURRENTRANGEHANDLER.rangeIsActive)
			return;
		// An empty magazine is reloaded instead; the reload clip's MagIn event fills it
		if (ammo <= 0) {
			weaponAnimation.Play(animationReload);
			return;
		}
		ammo--;
		PlaySound(isSuppressed ? fireSounds.suppressed : fireSounds.fire);
		weaponAnimation.Rewind(animationFire);
		weaponAnimation.Play(animationFire);
		GlobalControl.CURRENTRANGEHANDLER.RegisterShotFired();
		// The shot goes through the centre of the view, with the weapon's damage out of MAXDAMAGE
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f)), out hit)) {
			ImpactParticle(hit, false);
			GlobalControl.CURRENTRANGEHANDLER.RegisterHit(hit, GlobalControl.DAMAGE[GlobalControl.ACTIVEWEAPON.weaponID] * GlobalControl.MAXDAMAGE);
		}
	}

	// A replay's release of the fire button (PlaybackInstance): the gun does what a lift does
	public virtual void ReplayRelease () {
		fingerWasDown = true;
		HandleRelease();
	}

	// Raises the sights (true) or lowers them (false)
	public virtual IEnumerator Sight (bool sight) {
		isSighted = sight;
		// The gun moves onto the camera's pivot for its pose while the view narrows or widens again
		transform.parent = GameObject.Find(sight ? "Sighted_Pivot" : "Unsighted_Pivot").transform;
		Vector3 fromPosition = transform.localPosition;
		Quaternion fromRotation = transform.localRotation;
		float fromFOV = Camera.main.fieldOfView;
		float toFOV = sight ? defaultFOV / sightZoom : defaultFOV;
		for (float time = 0f; time < sightTime; time += Time.deltaTime) {
			transform.localPosition = Vector3.Lerp(fromPosition, Vector3.zero, time / sightTime);
			transform.localRotation = Quaternion.Lerp(fromRotation, Quaternion.identity, time / sightTime);
			Camera.main.fieldOfView = Mathf.Lerp(fromFOV, toFOV, time / sightTime);
			yield return null;
		}
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		Camera.main.fieldOfView = toFOV;
	}

	// The camera's own view, as before any sighting
	public virtual void ResetFOV () {
		Camera.main.fieldOfView = defaultFOV;
	}

	// The impact effect where a shot hit; the range's last hit uses it for the final camera move
	public virtual void ImpactParticle (RaycastHit hit, bool isFinalShot) {
		GameObject impact = (GameObject)Instantiate(Resources.Load("Particles/PS_Impact"), hit.point, Quaternion.identity);
		// The final one lasts through the slow-motion move to it
		Destroy(impact, isFinalShot ? 3f : 1f);
	}

	// A magazine attachment: its capacity, filled
	public virtual void AlterMagazineCapacity (int newCapacity) {
		maxMagCapacity = newCapacity;
		ammo = maxMagCapacity;
	}

	// A suppressor: suppressed shots, and the muzzle manager's suppressed muzzle (none on a range)
	public virtual void AttachSuppresor () {
		isSuppressed = true;
		if (psManager)
			psManager.UpdateSuppressor(true);
	}

	// From the reload clip; a new magazine in fills the gun
	public virtual void TriggerMagazineSound (MagazineSound soundToTrigger) {
		switch (soundToTrigger) {
			case MagazineSound.MagIn:
				ammo = maxMagCapacity;
				PlaySound(soundMagIn);
				break;
			case MagazineSound.MagOut:
				PlaySound(soundMagOut);
				break;
			case MagazineSound.MagBump:
				PlaySound(soundMagBump);
				break;
		}
	}

	public virtual void RequestSlideSound (SlidePosition soundToTrigger) {
		if (soundToTrigger == SlidePosition.Extended)
			PlaySound(soundSlideExtended);
		else if (soundToTrigger == SlidePosition.Returned)
			PlaySound(soundSlideReturned);
	}

	public virtual void RequestMuzzleFlash () {
		if (psManager)
			psManager.EmitMuzzle();
	}

	// The fired case leaves the gun
	public virtual void RequestShellEjection () {
		if (shellManager)
			shellManager.EjectShell(ChamberState.Fired);
	}

	// Plays the clip on the gun's next sound source, so a sound does not cut off the one before
	private void PlaySound (AudioClip clip) {
		if (GlobalControl.AUDIO_DISABLE_SFX || !clip)
			return;
		audioIndex = (audioIndex + 1) % audioSources.Length;
		audioSources[audioIndex].clip = clip;
		audioSources[audioIndex].Play();
	}
}
