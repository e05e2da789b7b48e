/*
 * Drives a simulated firearm. Start finds the weapon object through the "Z_Weapon" marker, adds
 * logic components only for the parts whose marker objects exist, and sorts the weapon's animation
 * clips into fire, feed, charge, magazine and reload roles by substrings in their names. Touch
 * input comes in through HandleDown and HandleRelease, which read the hit trigger from the
 * SimManager and either pass it to the matching part logic or forward it to an attachment object.
 * The part logic then calls the public methods here to feed, chamber and eject rounds and to play
 * sounds and animations. These methods share the ammo count, the chamber state in
 * receiverProperties and the static WEAPON reference.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SimWeaponManager : MonoBehaviour
{

    [System.NonSerialized]
    public static GameObject WEAPON;

    /// <summary>
    /// Capacity used when refilling. SetMagCapacity and AlterMagazineCapacity can move it away from
    /// defaultMagazineCapacity.
    /// </summary>
    public int magazineCapacity;
    /// <summary>
    /// Read from the active weapon's characteristics in Start. AlterMagazineCapacity(0) restores
    /// magazineCapacity to this value.
    /// </summary>
    private int defaultMagazineCapacity;
    /// <summary>
    /// Rounds left in the magazine. Feeding and chambering each take one, except while
    /// useUnlimitedAmmo is set.
    /// </summary>
    private int ammoCurrent;
    public bool useUnlimitedAmmo;

    /// <summary>
    /// Bullets already stored for this weapon before this session, loaded in Awake. It is used only
    /// for the 10000-shot achievement check in HandleRelease.
    /// </summary>
    private int initialShotsFired = 0;
    /// <summary>
    /// Incremented in PlayFireSound, so it counts fire sounds played in this session.
    /// </summary>
    public int shotsFired;
    /// <summary>
    /// Incremented by SetAmmoFromCurrentMag, and Start calls that once, so the initial fill counts
    /// as one reload.
    /// </summary>
    public int reloadsPerformed;
    public float timeBegan;
    public float timeEnded;

    public ReceiverProperties receiverProperties;
    public SlideSpecific slideClass;
    public HammerSpecific hammerClass;
    public SafetyProperties safetyProperties;
    public AmmoProperties ammoProperties;
    public FireSelectProperties fireSelectProps;
    public ReloadProperties reloadProperties;
    public CylinderProperties cylinderProperties;
    public CylinderLogic cylinderLogic;

    private SimShellManager shellManager;
    private SimManager controller_simManager;
    private LogicMagazine controller_magazine;
    private SimPSManager controllerPS;
    private LogicVerticalIronSights controller_VerticalIronSights;

    /// <summary>
    /// Set by CheckForAttachment when the touched collider is tagged AttachmentCollider. Cleared on
    /// every HandleRelease.
    /// </summary>
    private bool hitAttachment;
    /// <summary>
    /// When true, HandleDown and HandleRelease forward to attachmentObject instead of the weapon's
    /// own part logic.
    /// </summary>
    private bool hitCustomController;

    private bool attachmentsInteractive = true;
    private GameObject attachmentObject;
    /// <summary>
    /// Marks that the current press has been classified. HandleRelease clears it so the next press
    /// classifies again.
    /// </summary>
    private bool attachmentCheckDone;

    private bool weaponIsSuppressed;
    private bool weaponShellEjectionToggled;
    private bool weaponHasShells;

    //FIRE ACTION animations, one for each mode
    private string[] animationReloading;
    /// <summary>
    /// Every clip name below is filled by the name sort in Start. Each stays null when no clip
    /// matches its role.
    /// </summary>
    private string animationStripLoad;
    private string animationFire;
    private string animationFireEmpty;
    private string animationFireDry;
    private string animationFireStabilised;

    private string animationFeedBack;
    private string animationFeedForward;

    private string animationCharge;
    private string animationChargeLocked;
    private string animationMagEject;
    private string animationMagTilt;
    private string animationSimCharge;

    /// <summary>
    /// Derived from stabilisersActive. Together with hasStableFire it decides whether
    /// PlayFireAnimation uses the stabilised clip.
    /// </summary>
    private bool isStabilised;
    private bool hasStableFire;

	/// <summary>
	/// Set by RestrictInput. While isInputRestricted is true, HandleDown ignores every trigger name
	/// except this one.
	/// </summary>
	private string inputRestrictedTo;
	private bool isInputRestricted;

    public FireSoundsGroup fireSounds;

    public AudioClip soundMagOut;
    public AudioClip soundMagIn;
    public AudioClip soundMagBump;

    /// <summary>
    /// Counts overlapping stabilisers, so isStabilised stays true until each of them has been
    /// switched off.
    /// </summary>
    private int stabilisersActive;

    public TutorialStep[] tutorialSteps;
    public GameObject tutorialSlide;
    public GameObject standardSlide;

    public bool isFiring;

    /// <summary>
    /// Records the session start time and loads the stored bullet count for the active weapon. The
    /// count is read only when the stored statistics array is non-empty, and it is indexed by
    /// weaponID.
    /// </summary>
    public virtual void Awake()
    {

        timeBegan = Time.time;
        StorageManager statsController = (StorageManager)GameObject.Find("_GlobalControl").GetComponent(typeof(StorageManager));
        if (statsController.weaponStatistics.storedWeaponStatistics.Length > 0)
            initialShotsFired = statsController.weaponStatistics.storedWeaponStatistics[GlobalControl.ACTIVEWEAPON.weaponID].bulletsFired;
    }

    public virtual void Start()
    {
        // GameObject.Find returns null when no such object exists. All weapon setup is then
        // skipped, but the SimManager lookup at the end still runs.
        GameObject wpn = GameObject.Find("Z_Weapon");
        if (wpn)
        {
            // The weapon root is the parent of the "Z_Weapon" marker, not the marker itself.
            WEAPON = wpn.transform.parent.gameObject;

            //set mag capacity here
            defaultMagazineCapacity = (int)GlobalControl.ACTIVEWEAPON.characteristics.capacity;
            magazineCapacity = defaultMagazineCapacity;

            //set ammo depending on capacity and other factors
            SetAmmoFromCurrentMag();

            //weapon components
            receiverProperties.logicController = (GunSimReceiverLogic)gameObject.AddComponent(typeof(GunSimReceiverLogic)); //receiver logic controller

            if (GameObject.Find("Z_FMRoot"))
                fireSelectProps.logicController = (FireSelectLogic)gameObject.AddComponent(typeof(FireSelectLogic));

            GameObject myCylinder = GameObject.Find("Z_Cylinder");
            if (myCylinder)
            {
                // The cylinder gets the default capacity and the shell type picked from the active
                // weapon's ejection property.
                cylinderProperties = new CylinderProperties(myCylinder.transform, defaultMagazineCapacity, GlobalControl.GetShellToUse(GlobalControl.ACTIVEWEAPON.ejectionProperty));
                cylinderLogic = (CylinderLogic)gameObject.AddComponent(typeof(CylinderLogic));
            }

            if (GameObject.Find("Z_SlideRoot"))
                slideClass.logicController = (LogicSlide)gameObject.AddComponent(typeof(LogicSlide));

            if (GameObject.Find("Z_HammerRoot"))
                hammerClass.logicController = (LogicHammer)gameObject.AddComponent(typeof(LogicHammer));

            if (GameObject.Find("Z_MagazineRoot"))
                controller_magazine = (LogicMagazine)gameObject.AddComponent(typeof(LogicMagazine));

            if (GameObject.Find("Z_SafetyRoot"))
                safetyProperties.logicController = (LogicSafety)gameObject.AddComponent(typeof(LogicSafety));

            if (GameObject.Find("Z_VerticalIronSightRoot"))
                controller_VerticalIronSights = (LogicVerticalIronSights)gameObject.AddComponent(typeof(LogicVerticalIronSights));

            // One shell manager serves both ejection and feed markers. Many methods below test
            // shellManager before using it.
            if (GameObject.Find("Z_AmmoEjection") || GameObject.Find("Z_AmmoFeed"))
                shellManager = (SimShellManager)gameObject.AddComponent(typeof(SimShellManager));

            if (GameObject.Find("PS_Root"))
                controllerPS = (SimPSManager)gameObject.AddComponent(typeof(SimPSManager));

            //animations
            string animationClipName = null;
            // Without an Animation component, every clip name stays null and animationReloading is
            // never assigned.
            if (WEAPON && WEAPON.GetComponent(typeof(Animation)) != null)
            {
                UnityScript.Lang.Array definedReload = new UnityScript.Lang.Array();
                // The order of the tests sets precedence. Any name containing "Fire" is treated as
                // a fire clip even if it also contains another keyword. Within fire clips, Empty
                // wins over Stabilised, which wins over Dry. When several clips match one role,
                // the last one iterated is kept.
                foreach (AnimationState animState in WEAPON.animation)
                {
                    //exclude defining non-firemode animations as fire
                    animationClipName = animState.clip.name;
                    if (animationClipName.Contains("Fire"))
                    {
                        if (animationClipName.Contains("Empty"))
                        {
                            animationFireEmpty = animationClipName;
                            print("Contains Empty");
                            receiverProperties.hasEmptyFire = true;
                        }
                        else if (animationClipName.Contains("Stabilised"))
                        {
                            hasStableFire = true;
                            animationFireStabilised = animationClipName;
                        }
                        else if (animationClipName.Contains("Dry"))
                            animationFireDry = animationClipName;
                        else
                            animationFire = animationClipName;
                    }
                    else if (animationClipName.Contains("MagTilt"))
                        animationMagTilt = animationClipName;
                    else if (animationClipName.Contains("MagEject"))
                        animationMagEject = animationClipName;
                    else if (animationClipName.Contains("Reload"))
                    {
                        // Reload clips whose names contain "Range" are left out. All other reload
                        // clips go into the pool that PlayReloadAnimation picks from.
                        if (!animationClipName.Contains("Range"))
                            definedReload.Add(animationClipName);
                    }
                    else if (animationClipName.Contains("AmmoFeed"))
                    {
                        if (!animationClipName.Contains("Back"))
                            animationFeedForward = animationClipName;
                        else
                            animationFeedBack = animationClipName;
                    }
                    else if (animationClipName.Contains("StripLoad"))
                        animationStripLoad = animationClipName;
                    else if (animationClipName.Contains("Charge"))
                    {
                        // A name with "Sim" but not "Locked", such as one containing both
                        // "SimCharge" and "Charge", is stored as both animationSimCharge and
                        // animationCharge.
                        if (animationClipName.Contains("Sim"))
                            animationSimCharge = animationClipName;

                        if (!animationClipName.Contains("Locked"))
                            animationCharge = animationClipName;
                        else
                            animationChargeLocked = animationClipName;
                    }
                }
                // Converts the gathered list to a string array. It is empty when no reload clip
                // was found.
                animationReloading = (string[])(new UnityScript.Lang.Array(definedReload)).ToBuiltin(typeof(string));
            }
        }

        // Flips the inspector value of useUnlimitedAmmo. Starting from false, it becomes true and
        // refills ammo to capacity.
        if (!GlobalControl.SIMULATOR_LIMITEDAMMO)
            ToggleUnlimitedAmmo();

        //check for sim manager
        controller_simManager = (SimManager)gameObject.GetComponent(typeof(SimManager));
        controller_simManager.GenerateAudio();
    }

    public virtual void HandleDown()
    {
		// The name of the trigger collider currently touched, for example "C_Trigger".
		string hitObject = controller_simManager.GetTriggerHit();
		
		// The restriction is checked before the attachment check, so a blocked touch leaves the
		// press flags untouched.
		if (isInputRestricted && inputRestrictedTo != hitObject) {
			Debug.Log(" returning due to restriction");
			return;
		}
		
        // The call that finds attachmentCheckDone false only classifies the hit and dispatches
        // nothing. Dispatch happens on a later HandleDown before HandleRelease resets the flag.
        if (!attachmentCheckDone)
        {
            //attachment check has not yet been done, do it now
            attachmentCheckDone = true;
            CheckForAttachment();
        }
        else if (!hitCustomController)
            StartCoroutine(HandleWeaponInteraction(hitObject));
        else
        {
            // Blocks only hits on AttachmentCollider-tagged objects while
            // SetAttachmentInteraction(false) is in effect.
            if (hitAttachment && !attachmentsInteractive)
                return;

            Debug.Log(" please optimize this, Sendmessage being called a lot");
            // DontRequireReceiver stops an error when the attachment has no HandleDown method.
            attachmentObject.SendMessage("HandleDown", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Routes the release to the touched part. Releasing the slide also releases the hammer when a
    /// hammer exists.
    /// </summary>
    public virtual void HandleRelease()
    {
        if (!hitCustomController)
        {
            string objectHit = controller_simManager.GetTriggerHit();
            if (objectHit == "C_Trigger")
                receiverProperties.logicController.HandleRelease();
            else if (objectHit == "C_Magazine")
                StartCoroutine(controller_magazine.HandleRelease());
            else if (objectHit == "C_Slide")
            {
                StartCoroutine(slideClass.logicController.HandleRelease());

                if (hammerClass.logicController)
                    StartCoroutine(hammerClass.logicController.HandleRelease());
            }
            else if (objectHit == "C_Hammer")
                StartCoroutine(hammerClass.logicController.HandleRelease());
        }
        else
        {
            attachmentObject.SendMessage("HandleRelease", SendMessageOptions.DontRequireReceiver);
        }

        // These resets make the next press start with a fresh attachment check.
        hitAttachment = false;
        hitCustomController = false;
        attachmentCheckDone = false;

        // Stored plus session shots are compared. For example, 9990 stored and 10 fired now
        // reaches 10000 and unlocks the achievement.
        if (shotsFired + initialShotsFired >= 10000)
            Achievements.ForceUnlock("force_10000");
    }

    /// <summary>
    /// Loads a suppressed clip each time suppression turns on. Turning it off keeps the loaded
    /// clip, but PlayFireSound then uses the normal fire clip.
    /// </summary>
    public virtual void ToggleWeaponSuppression()
    {
        weaponIsSuppressed = !weaponIsSuppressed;

        if (weaponIsSuppressed)
        {
            // Strength is the charge mass doubled, rounded and clamped to 0..10. A mass of 2.3
            // gives 4.6, which rounds to 5 and loads "Audio/Supressor_5".
            int supLev = (int)Mathf.Clamp(Mathf.Round(GlobalControl.ACTIVEWEAPON.characteristics.ammunition.chargeMass * 2), 0, 10);
            print("-= -= -= =- =- =- =- =- =-= - Supressor strength " + supLev);
            fireSounds.suppressed = (AudioClip)Resources.Load("Audio/Supressor_" + supLev, typeof(AudioClip));
        }

        if (controllerPS)
            controllerPS.UpdateSuppressor(weaponIsSuppressed);

        Debug.Log("Weapon suppressed, " + weaponIsSuppressed);
    }

    public virtual void MuzzleFlash()
    {
        if (controllerPS)
            controllerPS.EmitMuzzle();
    }

    public virtual void RequestMuzzleFlash()
    {
        if (controllerPS)
            controllerPS.EmitMuzzle();
    }

    /// <summary>
    /// Same as HandleShellEjection, including the particle emission.
    /// </summary>
    public virtual void RequestShellEjection()
    {
        HandleShellEjection();
    }

    public virtual void SetMagCapacity(int newCapacity)
    {
        magazineCapacity = newCapacity;
    }

    /// <summary>
    /// Refills to the current capacity and counts it as a reload.
    /// </summary>
    public virtual void SetAmmoFromCurrentMag()
    {
        reloadsPerformed++;
        ammoCurrent = magazineCapacity;
    }

    /// <summary>
    /// Any value at or below zero tells the shell manager the magazine is empty.
    /// </summary>
    public virtual void SetAmmo(int newAmmo)
    {
        ammoCurrent = newAmmo;
        if (ammoCurrent <= 0 && shellManager)
            shellManager.OnMagEmpty();
    }

    /// <summary>
    /// Zero means "use the default capacity". Either way the magazine is refilled, and unlike
    /// SetAmmoFromCurrentMag this does not count a reload.
    /// </summary>
    public virtual void AlterMagazineCapacity(int newCapacity)
    {
        if (newCapacity == 0)
            magazineCapacity = defaultMagazineCapacity;
        else
            magazineCapacity = newCapacity;

        ammoCurrent = magazineCapacity;
    }

    public virtual int GetNativeMagazineCapacity()
    {
        return defaultMagazineCapacity;
    }

    public virtual int GetAmmo()
    {
        return ammoCurrent;
    }

    /// <summary>
    /// The shot is counted before the sound plays. Suppressed shots use half the pitch variation.
    /// </summary>
    public virtual void PlayFireSound()
    {
        shotsFired++;

        if (!weaponIsSuppressed)
            controller_simManager.PlaySoundWithPitchShift(fireSounds.fire, fireSounds.pitchVariation);
        else
            controller_simManager.PlaySoundWithPitchShift(fireSounds.suppressed, fireSounds.pitchVariation*0.5f);
    }

    public virtual void TriggerMagazineSound(MagazineSound soundToTrigger)
    {

        AudioClip clip = null;
        // Enum values without a case leave clip null, and that null is still passed to PlaySound.
        switch (soundToTrigger)
        {
            default: break;
            case MagazineSound.MagIn: { clip = soundMagIn; break; }
            case MagazineSound.MagOut: { clip = soundMagOut; break; }
            case MagazineSound.MagBump: { clip = soundMagBump; break; }
        }

        controller_simManager.PlaySound(clip);
    }

    public virtual void PlaySlideSound()
    {
        AudioClip slideClip = null;
        // The clip is chosen from the slide position at the moment of the call. Positions other
        // than Extended and Returned give null.
        switch (slideClass.position)
        {
            default: break;
            case SlidePosition.Extended: { slideClip = slideClass.soundExtended; break; }
            case SlidePosition.Returned: { slideClip = slideClass.soundReturned; break; }
        }

        controller_simManager.PlaySound(slideClip);
    }

    public virtual void PlaySlideLockSound()
    {
        controller_simManager.PlaySound(slideClass.soundLocked);
    }

    /// <summary>
    /// Rewind before Play restarts the clip from its beginning even if it is already playing.
    /// </summary>
    public virtual void PlayFireAnimation(FireAnimation animationToTrigger)
    {
        string triggerString = null;
        switch (animationToTrigger)
        {
            default: break;
            // The stabilised clip is used only while a stabiliser is active and a Stabilised clip
            // was found in Start.
            case FireAnimation.Fire: { if (isStabilised && hasStableFire) triggerString = animationFireStabilised; else triggerString = animationFire; break; }
            case FireAnimation.DryFire: { triggerString = animationFireDry; break; }
            case FireAnimation.EmptyFire: { triggerString = animationFireEmpty; break; }
        }

        WEAPON.animation.Rewind(triggerString);
        WEAPON.animation.Play(triggerString);
    }

    /// <summary>
    /// Coroutine that takes one round from the magazine. It refuses while isFeeding is set or the
    /// magazine is empty. In this class only EjectFromFeed clears isFeeding, so feeds cannot stack.
    /// </summary>
    public virtual IEnumerator RequestFeedFromMag(SlidePosition destination, bool animate)
    {
        if (!receiverProperties.isFeeding && ammoCurrent > 0)
        {
            // The round is taken before any animation plays, so GetAmmo already shows the lower
            // count during the feed.
            if(!useUnlimitedAmmo)
                SetAmmo(ammoCurrent - 1);

            receiverProperties.isFeeding = true;

            if (!string.IsNullOrEmpty(animationFeedForward))
            {
                // With animate set and a feed clip present, input is locked for 0.16 s while the
                // clip plays. Otherwise the feed finishes in the same frame.
                if (animate)
                {
                    controller_simManager.LockInput(true);

                    PlayFeedAnimation(destination);

                    yield return new WaitForSeconds(0.16f);

                    controller_simManager.LockInput(false);
                }
            }
            if (shellManager)
                shellManager.OnFeedComplete();

            // Rechecks empty after the feed completes, so the shell manager hears about an empty
            // magazine after OnFeedComplete.
            if (ammoCurrent <= 0 && shellManager)
                shellManager.OnMagEmpty();
        }
        else
            Debug.Log("Could not feed");
    }

    /// <summary>
    /// Maps a 0..1 drag onto half of the charge clip. Sliding left uses the first half; otherwise
    /// the second half runs backwards. For example, 0.6 gives 0.3 of the length when sliding left
    /// and 0.7 otherwise. The pose is sampled without playing the clip.
    /// </summary>
    public virtual void PlaySlideAnimationAtPosition(float position, bool slidingLeft)
    {
        if (slidingLeft)
            position /= 2;
        else
            position = 1 - position / 2;

        position *= WEAPON.animation[animationSimCharge].length;
        WEAPON.SampleAnimation(WEAPON.animation[animationSimCharge].clip, position);
    }

    public virtual void StopAnimation()
    {
        // Only disables the charge state while some animation on the weapon is playing.
        if (WEAPON.animation.isPlaying)
            WEAPON.animation[animationSimCharge].enabled = false;
    }
    /// <summary>
    /// Starts from the same second-half point as PlaySlideAnimationAtPosition and plays to the end
    /// at double speed. For example, a position of 0.4 starts at 0.8 of the length.
    /// </summary>
    public virtual void AnimateLerpSlideReturn(float position)
    {
        position = 1 - position / 2;
        WEAPON.animation[animationSimCharge].speed = 2;
        WEAPON.animation[animationSimCharge].time = WEAPON.animation[animationSimCharge].length * position;
        WEAPON.animation.Play(animationSimCharge);
    }

    public virtual void PlayStripReload()
    {
        WEAPON.animation.Rewind(animationStripLoad);
        WEAPON.animation.Play(animationStripLoad);
    }

    /// <summary>
    /// Returned selects the forward feed clip. Any other destination selects the backward clip.
    /// </summary>
    public virtual void PlayFeedAnimation(SlidePosition destination)
    {
        string animationName = null;

        if (destination == SlidePosition.Returned)
            animationName = animationFeedForward;
        else
            animationName = animationFeedBack;

        WEAPON.animation.Rewind(animationName);
        WEAPON.animation.Play(animationName);
    }

    /// <summary>
    /// Shows the tutorial slide and plays the locked charge clip if the slide release is engaged
    /// and that clip exists, otherwise the normal charge clip. It waits for the animation through
    /// SimManager, then extends the bolt and also returns it on a full charge.
    /// </summary>
    public virtual IEnumerator TutorialCharge(bool fullCharge)
    {
        if (standardSlide)
            standardSlide.SetActive(false);

        if (tutorialSlide)
            tutorialSlide.SetActive(true);

        if (slideClass.releaseEngaged && !string.IsNullOrEmpty(animationChargeLocked))
        {
            WEAPON.animation.Rewind(animationChargeLocked);
            WEAPON.animation.Play(animationChargeLocked);
        }
        else
        {
            if (!string.IsNullOrEmpty(animationCharge))
            {
                WEAPON.animation.Rewind(animationCharge);
                WEAPON.animation.Play(animationCharge);
            }
        }

        yield return StartCoroutine(controller_simManager.AnimationWait(WEAPON));
        if (slideClass.logicController)
            slideClass.logicController.OnBoltExtend();

        if (fullCharge && slideClass.logicController)
            slideClass.logicController.OnBoltReturn();

        if (standardSlide)
            standardSlide.SetActive(true);

        // On a partial charge, the standard slide is moved to where the tutorial slide ended, so
        // the slide stays visibly pulled back.
        if (!fullCharge && standardSlide && tutorialSlide)
            standardSlide.transform.position = tutorialSlide.transform.position;

        if (tutorialSlide)
            tutorialSlide.SetActive(false);

    }

    /// <summary>
    /// The magazine is removed first, then its release coroutine runs.
    /// </summary>
    public virtual void TutorialReload()
    {
        if (controller_magazine)
        {
            controller_magazine.OnMagRemove();
            StartCoroutine(controller_magazine.HandleRelease());
        }
    }

    /// <summary>
    /// EjectRound reads isFeeding, so it must run before the flag is cleared. An empty chamber with
    /// a feed in progress then ejects a live round.
    /// </summary>
    public virtual void EjectFromFeed()
    {
        EjectRound();
        receiverProperties.isFeeding = false;
    }

    /// <summary>
    /// Chooses what leaves the chamber. Loaded ejects live and Fired ejects spent. Empty ejects
    /// live only while a feed is in progress. Anything else ejects nothing and leaves the chamber
    /// state unchanged.
    /// </summary>
    public virtual void EjectRound()
    {

        ChamberState stateToEject = ChamberState.Empty;
        switch (receiverProperties.chamberState)
        {
            default: break;
            case ChamberState.Empty: { if (receiverProperties.isFeeding) stateToEject = ChamberState.Loaded; break; }
            case ChamberState.Loaded: { stateToEject = ChamberState.Loaded; break; }
            case ChamberState.Fired: { stateToEject = ChamberState.Fired; break; }
        }

        if (stateToEject != ChamberState.Empty)
        {
            if (shellManager)
                shellManager.EjectShell(stateToEject);
            receiverProperties.chamberState = ChamberState.Empty;
        }
    }

    public virtual void PlayReloadAnimation()
    {
        if (shellManager)
            shellManager.OnMagReload();

        // The integer Random.Range excludes its maximum, so with three reload clips the index is
        // 0, 1 or 2.
        string definedAnimationName = animationReloading[Random.Range(0, animationReloading.Length)];

        WEAPON.animation.Rewind(definedAnimationName);
        WEAPON.animation.Play(definedAnimationName);
    }

    public virtual void RequestReloadAnimation(int index)
    {
        // Only the upper bound is checked, and out-of-range requests are just logged.
        if (index < animationReloading.Length)
        {
            string definedAnimationName = animationReloading[index];
            WEAPON.animation.Rewind(definedAnimationName);
            WEAPON.animation.Play(definedAnimationName);
        }
        else
            Debug.Log("Animation outside range");
    }

    /// <summary>
    /// Samples the first frame of the tilt clip at full weight, then disables it. This snaps the
    /// magazine back to its start pose without leaving the clip playing.
    /// </summary>
    public virtual void ResetEjectAnimation()
    {
        WEAPON.animation[animationMagTilt].normalizedTime = 0; //ensure it is at the start
        WEAPON.animation[animationMagTilt].enabled = true;
        WEAPON.animation[animationMagTilt].weight = 1;
        WEAPON.animation.Sample();
        WEAPON.animation[animationMagTilt].weight = 0;
        WEAPON.animation[animationMagTilt].enabled = false;
    }

    public virtual void PlayMagEjectAnimation()
    {
        WEAPON.animation.Rewind(animationMagEject);
        WEAPON.animation.Play(animationMagEject);
    }

    /// <summary>
    /// Backwards playback starts at the clip's end with speed -1. Forward playback rewinds and
    /// resets the speed to 1, undoing any earlier reverse.
    /// </summary>
    public virtual void PlayMagTiltAnimation(bool playForward)
    {
        if(playForward)
        {
            WEAPON.animation.Rewind(animationMagTilt);
            WEAPON.animation[animationMagTilt].speed = 1;
        }
        else
        {
            WEAPON.animation[animationMagTilt].time = WEAPON.animation[animationMagTilt].length;
            WEAPON.animation[animationMagTilt].speed = -1;
        }
        WEAPON.animation.Play(animationMagTilt);
    }

    /// <summary>
    /// Refills only when turning on. Turning off keeps the current count.
    /// </summary>
    public virtual void ToggleUnlimitedAmmo()
    {
        useUnlimitedAmmo = !useUnlimitedAmmo;
        if (useUnlimitedAmmo)
            ammoCurrent = magazineCapacity;
    }

    /// <summary>
    /// Unlike EjectRound, this ejects whatever is chambered, ignores isFeeding and also emits
    /// ejection particles. The chamber is emptied even when there is no shell manager.
    /// </summary>
    public virtual void HandleShellEjection()
    {
        if (receiverProperties.chamberState != ChamberState.Empty)
        {//only eject if there is a need to
            if (shellManager)
            {
                shellManager.EjectShell(receiverProperties.chamberState);

                if (controllerPS)
                    controllerPS.EmitEjection();
            }
            receiverProperties.chamberState = ChamberState.Empty; //set chamber to empty
        }
    }

    public virtual void HideShells()
    {
        if (shellManager)
            shellManager.HideAllShells();
    }

    /// <summary>
    /// Chambers only into an empty chamber and only with ammo left. The state becomes Loaded before
    /// the count drops, and SetAmmo may then report an empty magazine.
    /// </summary>
    public virtual void ChamberRound()
    {
        if (receiverProperties.chamberState == ChamberState.Empty)
        {
            if (ammoCurrent > 0)
            {
                receiverProperties.chamberState = ChamberState.Loaded;
                if (shellManager)
                    shellManager.OnFeedComplete();

                if (!useUnlimitedAmmo)
                    SetAmmo(ammoCurrent-1);
            }
        }
    }

    public virtual void ToggleShellEjection()
    {
        weaponShellEjectionToggled = !weaponShellEjectionToggled;
    }

    public virtual void CompleteFeed()
    {
        // Only sets the receiver's roundFed flag. Ammo and chamber state are not changed here.
        receiverProperties.roundFed = true;
    }

    /// <summary>
    /// For example, two stabilisers on and one off leaves a count of 1, so the weapon stays
    /// stabilised. An extra off is clamped at 0.
    /// </summary>
    public virtual void ToggleStabilised(bool stabilised)
    {
        if (stabilised)
            stabilisersActive++;
        else
        {
            stabilisersActive--;
            if (stabilisersActive < 0)
                stabilisersActive = 0;
        }

        if(stabilisersActive > 0)
            isStabilised = true;
        else
            isStabilised = false;
    }

    public virtual void SetAttachmentInteraction(bool enableAttachments)
    {
        attachmentsInteractive = enableAttachments;
    }

    /// <summary>
    /// Adds this session's shots, reloads and time to the active weapon's stored entry. Time is
    /// truncated to whole seconds, so 75.9 s adds 75.
    /// </summary>
    public virtual void UpdateWeaponStats()
    {
        int siphonPlacement = GlobalControl.ACTIVEWEAPON.weaponID;

        StorageManager statsController = (StorageManager)GameObject.Find("_GlobalControl").GetComponent(typeof(StorageManager));

        statsController.weaponStatistics.storedWeaponStatistics[siphonPlacement].bulletsFired += shotsFired;
        statsController.weaponStatistics.storedWeaponStatistics[siphonPlacement].timesReloaded += reloadsPerformed;
        statsController.weaponStatistics.storedWeaponStatistics[siphonPlacement].timeSpent += (int)(Time.time - timeBegan);

        // Alternate weapons copy attachment and skin ownership from their source weapon's entry
        // before saving.
        if (GlobalControl.ACTIVEWEAPON.isAlternate)
		{
			int siphonParent = GlobalControl.ACTIVEWEAPON.sourceWeapon.weaponID;
			statsController.weaponStatistics.storedWeaponStatistics[siphonPlacement].attachmentsOwned = statsController.weaponStatistics.storedWeaponStatistics[siphonParent].attachmentsOwned;
            statsController.weaponStatistics.storedWeaponStatistics[siphonPlacement].skinsOwned = statsController.weaponStatistics.storedWeaponStatistics[siphonParent].skinsOwned;
		}

        statsController.saveStats("WeaponStatistics");
    }


    /// <summary>
    /// Classifies the touched object. Tags other than the two listed return with no flags set. Any
    /// object whose name contains "Attachment" is then routed as a custom controller, even when it
    /// is tagged WeaponCollider.
    /// </summary>
    public virtual void CheckForAttachment()
    {
        GameObject hitObject = controller_simManager.GetTriggerObjectHit();
        switch (hitObject.tag)
        {
            default: { return; }
            case "AttachmentCollider": { hitAttachment = true; break; }
            case "WeaponCollider": { break; }
        }

        if (hitObject.name.Contains("Attachment"))
        {
            attachmentObject = hitObject;
            hitCustomController = true;
        }
    }

    public virtual void RestrictInput(string triggerName)
    {
        isInputRestricted = true;
        inputRestrictedTo = triggerName;
    }

    public virtual void ReleaseInputRestrict()
    {
        // inputRestrictedTo is left as it was, but it is ignored while the flag is false.
        isInputRestricted = false;
    }

    /// <summary>
    /// Each case uses the logic component that Start added for that part's marker. Only the trigger
    /// waits for its coroutine to finish; other coroutines are started without waiting. Unknown
    /// names do nothing.
    /// </summary>
    public virtual IEnumerator HandleWeaponInteraction(string objectHit)
    {//handle anything the weapon does when the user taps it
        switch (objectHit)
        {
            default: break;
            case "C_FMSwitch": { fireSelectProps.logicController.ToggleFireMode(); break; }
            case "C_Trigger": { yield return StartCoroutine(receiverProperties.logicController.HandleFiring());break; }
            case "C_Magazine": { controller_magazine.HandleDown(); break; }
            case "C_Hammer": { hammerClass.logicController.HandleDown(); break; }
            case "C_Safety": { safetyProperties.logicController.HandleDown(); break; }
            case "C_VerticalIronSights": { StartCoroutine(controller_VerticalIronSights.HandleDown()); break; }
            // The hammer, when present, gets the press before the slide does.
            case "C_Slide": { if(hammerClass.logicController) hammerClass.logicController.HandleDown(); slideClass.logicController.HandleDown(objectHit); yield break; }
            case "C_SlideRelease": { slideClass.logicController.HandleDown(objectHit); yield break; }
            case "C_CylinderLatch": { StartCoroutine(cylinderLogic.HandleLatch()); break; }
            case "C_Cylinder": { cylinderLogic.HandleCylinder(); break; }
        }
    }

    public virtual void Main()
    {
    }
}
