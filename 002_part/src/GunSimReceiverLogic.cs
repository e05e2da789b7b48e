/*
 * Simulates how different firearm receiver types respond to a trigger pull, deciding whether a
 * round goes off and playing the matching sound and animation. Start caches the property objects
 * held by the sibling SimWeaponManager and turns the active weapon's rounds per minute into a
 * delay between shots, so it must run before any firing call. HandleFiring picks one coroutine per
 * receiver type; most of them ask CheckIfWeaponCanFire to apply the fire mode and mark the chamber
 * fired, and call DontFire for an empty click. Input is locked while a shot plays and unlocked
 * after the delay or animation, and HandleRelease resets the burst count and clears isFiring
 * shortly after release.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GunSimReceiverLogic : MonoBehaviour{
    private ReceiverProperties _receiver;
	private SlideSpecific _slide;
	private SafetyProperties _safety;
	private CylinderProperties _cylinder;
	
	public  IEnumerator HandleFiring ()
	{
		// isFiring is set before the safety check, so it is true even when nothing fires; only
		// FlagDelay clears it, after release.
		controller_weaponManager.isFiring = true;
		
		// Nothing happens with the safety on or the mode at Safe. Only the closed-bolt branch
		// waits for its coroutine; every other branch starts one and HandleFiring ends at once.
		if (!_safety.safetyEngaged && _receiver.fireMode != FireModes.Safe)
		{			
			if (_receiver.receiverType == ReceiverType.FG42)
			{
				HandleFG42Receiver ();				
												
				// For this receiver, Full uses open-bolt behaviour and any other mode uses
				// closed-bolt behaviour.
				if (_receiver.fireMode != FireModes.Full)
					StartCoroutine (HandleClosedBoltReceiver ());
					
				else
					StartCoroutine (HandleOpenBoltReceiver ());
			}
			
			else if (_receiver.receiverType == ReceiverType.OpenBolt)
				StartCoroutine (HandleOpenBoltReceiver ());
			
			else if (_receiver.receiverType == ReceiverType.ClosedBolt)
				yield return StartCoroutine (HandleClosedBoltReceiver ());
			
			else if (_receiver.receiverType == ReceiverType.Pistol)
				StartCoroutine (HandlePistolLogic ());
							
			else if (_receiver.receiverType == ReceiverType.Revolver)
				StartCoroutine (HandleRevolverLogic ());
				
			else if (_receiver.receiverType == ReceiverType.BoltActionRifle)
				StartCoroutine (FireBoltActionRifle ());
				
			else if (_receiver.receiverType == ReceiverType.SingleShot)
				StartCoroutine (FireSingleShot ());
		}
	}
/// <summary>
/// Seconds to wait between shots, derived in Start.
/// </summary>
float rateOfFire;
	private SimWeaponManager controller_weaponManager;
	private SimManager controller_simManager;
	
	public void Start()
	{
		// Both components are looked up on this same GameObject, and the receiver, slide, safety
		// and cylinder objects below are read from the weapon manager.
		controller_weaponManager = (SimWeaponManager)gameObject.GetComponent (typeof(SimWeaponManager));
		controller_simManager = (SimManager)gameObject.GetComponent (typeof(SimManager));
		
		_receiver = controller_weaponManager.receiverProperties;
		_slide = controller_weaponManager.slideClass;
		_safety = controller_weaponManager.safetyProperties;
		_cylinder = controller_weaponManager.cylinderProperties;
		
		rateOfFire = GlobalControl.ACTIVEWEAPON.characteristics.rpm;
		
		// Example: 600 rpm gives 600 / 60 = 10 shots a second, so a 0.1 second delay. A zero or
		// negative rpm is kept as is.
		if (rateOfFire > 0)
			rateOfFire = 1 / (rateOfFire / 60);		
	}
	
	public  void HandleRelease ()
	{
		// Resetting here makes the next pull start a fresh burst.
		burstCount = 0;
		
		StartCoroutine (FlagDelay ());
	}
	
	public  IEnumerator FlagDelay()
	{
		// While a delay is pending, further releases do nothing, so isFiring clears 0.4 seconds
		// after the first release.
		if(!waitingForDelay)
		{
			waitingForDelay = true;
			
			yield return new WaitForSeconds (.4f);
			
			controller_weaponManager.isFiring = false;
			
			waitingForDelay = false;
		}
	}
	
	public  IEnumerator HandleOpenBoltReceiver ()
	{
		// The open bolt fires only from Extended; in any other position nothing happens and input
		// is not locked.
		if (_slide.position == SlidePosition.Extended)
		{
			FireAnimation animationToPlay = new FireAnimation();

			controller_simManager.LockInput (true);
			
			if (controller_weaponManager.GetAmmo() > 0)
			{
				// In Semi, input stays locked until the trigger is released, giving one shot per
				// pull; otherwise input unlocks after rateOfFire and the next call fires again.
				if (_receiver.fireMode == FireModes.Semi)
					controller_simManager.LockInputUntilRelease ();

				// Ammo is taken here directly instead of through CheckIfWeaponCanFire, so the
				// burst limit does not apply to this receiver.
				controller_weaponManager.SetAmmo(controller_weaponManager.GetAmmo () - 1);
				_receiver.chamberState = ChamberState.Fired;
								
				controller_weaponManager.PlayFireSound ();						
						
				// Example: with 1 round left, ammo drops to 0, the empty-fire animation plays and
				// the bolt ends Returned and unlocked.
				if (controller_weaponManager.GetAmmo() == 0)
				{
					animationToPlay = FireAnimation.EmptyFire;
					
					_slide.position = SlidePosition.Returned;
					_slide.slideLocked = false;
										
					controller_weaponManager.PlaySlideSound ();
				}
				
				else
					animationToPlay = FireAnimation.Fire;
				
				controller_weaponManager.PlayFireAnimation (animationToPlay);
			}				
			
			else
			{
				DontFire ();
					
				// With no ammo, a slide controller moves the bolt forward itself; without one, the
				// dry-fire animation plays and the slide sound waits until it ends.
				if (_slide.logicController)
				{					
					_slide.logicController.ForceSlidePosition (SlidePosition.Returned);					
					controller_weaponManager.PlaySlideSound();
				}
				
				else
				{
					controller_weaponManager.PlayFireAnimation (FireAnimation.DryFire);
						
					_slide.position = SlidePosition.Returned;
					_slide.slideLocked = false;
					
					yield return StartCoroutine (controller_simManager.AnimationWait (SimWeaponManager.WEAPON));
						
					controller_weaponManager.PlaySlideSound ();						
				}
			}
			
			// Input stays locked for rateOfFire on both the fire and empty paths.
			yield return new WaitForSeconds(rateOfFire);
			
			controller_simManager.LockInput (false);
		}
	}
	
	public  IEnumerator HandleClosedBoltReceiver ()
	{		
		// A Fired result means the chamber is already marked Fired, and Semi has already locked
		// input until release.
		FireReturn fireReturn = CheckIfWeaponCanFire ();
		
		if (fireReturn == FireReturn.Fired)
		{
			controller_simManager.LockInput (true);
			bool lastFire = false;						

			FireAnimation animationToPlay = new FireAnimation();			

			// Zero ammo after a shot means that shot was the last one, but the empty animation is
			// used only when the receiver supports it.
			if (_receiver.hasEmptyFire && controller_weaponManager.GetAmmo() == 0)
			{
				lastFire = true;
				animationToPlay = FireAnimation.EmptyFire;
			}
			
			else
				animationToPlay = FireAnimation.Fire;
				
			controller_weaponManager.PlayFireAnimation (animationToPlay);
			controller_weaponManager.PlayFireSound ();
									
			if (lastFire)
			{
				if (controller_weaponManager.fireSounds.emptyFireSound)				
					controller_simManager.PlaySound (controller_weaponManager.fireSounds.emptyFireSound);
					
				yield return StartCoroutine (controller_simManager.AnimationWait (SimWeaponManager.WEAPON));
								
				// Sent to this object and its children; no error if nothing handles it.
				gameObject.BroadcastMessage ("DisplayStripper", SendMessageOptions.DontRequireReceiver);
			}
			
			else
				yield return new WaitForSeconds(rateOfFire);
												
			controller_simManager.LockInput(false);		
		}
		
		else if (fireReturn == FireReturn.DidNotFire)
		{
			controller_simManager.LockInputUntilRelease ();
			
			// A failed pull also stops any round from feeding.
			_receiver.isFeeding = false;					
			DontFire ();
		}
	}
	
	public  void HandleFG42Receiver ()
	{		
		if (_slide.position == SlidePosition.Extended && _receiver.fireMode == FireModes.Full)			
			_receiver.fireMode = FireModes.Full;
		
		else if (_slide.position == SlidePosition.Returned && _receiver.fireMode == FireModes.Semi)			
			_receiver.fireMode = FireModes.Semi;
	}
	
	public  IEnumerator HandleRevolverLogic ()
	{
		controller_simManager.LockInputUntilRelease ();
		
		bool hammerSet = false;
		
		// A hammer already Down counts as set. A double-action hammer is forced Down first; a
		// single-action hammer that is not Down makes the pull do nothing.
		if (controller_weaponManager.hammerClass.hammerState == HingeState.Down)		
			hammerSet = true;
		
		else if (controller_weaponManager.hammerClass.doubleAction)
		{	
			controller_weaponManager.hammerClass.logicController.ForceHammerState (HingeState.Down);
			// Waits one frame so the forced hammer state applies before the chamber is checked.
			yield return null;
			hammerSet = true;
		}
		
		if (hammerSet)
		{			
			if (_cylinder.GetActiveChamberState() == ChamberState.Loaded)
			{
				_cylinder.SetActiveChamberState (ChamberState.Fired);		
				
				controller_weaponManager.PlayFireSound ();					
				controller_weaponManager.PlayFireAnimation (FireAnimation.Fire);					
			}		
			
			else
			{
				controller_simManager.PlaySound (controller_weaponManager.fireSounds.empty);
										
				// After an empty click the hammer is raised again, when a hammer controller
				// exists.
				if (controller_weaponManager.hammerClass.logicController)
					controller_weaponManager.hammerClass.logicController.ForceHammerState (HingeState.Up);
			}
				
			yield return new WaitForSeconds(rateOfFire);
			
			// The cylinder advances after the delay whether the chamber was loaded or not.
			_cylinder.IncrementCylinder ();
			_cylinder.SetCylinderRotation();
		}
	}
	
	public  IEnumerator HandlePistolLogic ()
	{
		bool canFire = false;
				
		// The slide held back (Extended) blocks firing entirely.
		if (_slide.position != SlidePosition.Extended)
		{
			if (controller_weaponManager.hammerClass.hammerState == HingeState.Down)
				canFire = true;
			
			else if (controller_weaponManager.hammerClass.doubleAction)
			{
				controller_weaponManager.hammerClass.logicController.ForceHammerState (HingeState.Down);
				yield return null;		
				canFire = true;	
			}
		}
		
		if (controller_weaponManager.hammerClass.doubleAction || controller_weaponManager.hammerClass.hammerState == HingeState.Down)			
		{
			if (canFire)
			{	
				FireReturn fireReturn = CheckIfWeaponCanFire ();
			
				if (fireReturn == FireReturn.Fired)
				{
					FireAnimation animationToPlay = new FireAnimation();
					
					controller_weaponManager.PlayFireSound ();
					
					// After the last round the slide locks back: release is engaged, feeding stops
					// and the slide is Extended, so the next pull fails at the slide check above.
					if (controller_weaponManager.GetAmmo() == 0)
					{
						animationToPlay = FireAnimation.EmptyFire;							
						
						if (_slide.logicController)
							_slide.logicController.HandleSlideRelease();
							
						else
							_slide.releaseEngaged = true;
							
						_receiver.isFeeding = false;
						_receiver.roundFed = false;
						
						_slide.boltCycled = true;
						
						_slide.position = SlidePosition.Extended;
					}
					
					else
						animationToPlay = FireAnimation.Fire;
					
					controller_weaponManager.PlayFireAnimation (animationToPlay);					
				}
				
				else if (fireReturn == FireReturn.DidNotFire)
				{
					DontFire ();
					
					// After a failed pull the hammer returns Up unless the slide release is
					// engaged.
					if (controller_weaponManager.hammerClass.logicController && !_slide.releaseEngaged)					
						controller_weaponManager.hammerClass.logicController.ForceHammerState (HingeState.Up);
				}
			}
		}
	}
	
	public  IEnumerator FireBoltActionRifle ()
	{
		controller_simManager.LockInputUntilRelease();
		
		// Fires only with the lever down and the bolt Returned; otherwise only the input lock
		// applies.
		if (_slide.leverState == HingeState.Down && _slide.position == SlidePosition.Returned)			
		{
			FireReturn fireReturn = CheckIfWeaponCanFire ();
			
			if (fireReturn == FireReturn.Fired)
			{
				Debug.Log ("Fired round");
				controller_simManager.LockInput(true);																	
				
				controller_weaponManager.PlayFireSound();
				controller_weaponManager.PlayFireAnimation (FireAnimation.Fire);					
				controller_weaponManager.MuzzleFlash();
				
				yield return StartCoroutine(controller_simManager.AnimationWait (SimWeaponManager.WEAPON));				
				controller_simManager.LockInput(false);						
			}
			
			else if (fireReturn == FireReturn.DidNotFire)			
				DontFire ();
		}
	}
	
	private int burstCount;
	/// <summary>
	/// When set, Full is treated as Burst in CheckIfWeaponCanFire.
	/// </summary>
	public bool burstToggleEnabled;
	public bool waitingForDelay;
	
	public  FireReturn CheckIfWeaponCanFire ()
	{		
		FireReturn returnValue = new FireReturn();
		
		// An unloaded chamber fails in every mode and does not count toward a burst.
		if (_receiver.chamberState != ChamberState.Loaded)				
			returnValue = FireReturn.DidNotFire;
							
		else
		{
			FireModes fireMode = _receiver.fireMode;
			
			if (burstToggleEnabled && fireMode == FireModes.Full)				
				fireMode = FireModes.Burst;
			
			switch (fireMode)
			{
				case FireModes.Safe:
					returnValue = FireReturn.DidNotFire;
				break;
				
				// None behaves like Semi.
				case FireModes.None:
				case FireModes.Semi:						
					controller_simManager.LockInputUntilRelease();
					_receiver.chamberState = ChamberState.Fired;
					returnValue = FireReturn.Fired;
				break;
				
				case FireModes.Burst:
					// Example: with burstLimit 3, calls 1 to 3 fire and call 4 fails and locks
					// input until release, where HandleRelease sets the count back to 0.
					burstCount++;
					
					if (burstCount > _receiver.burstLimit)
					{
						returnValue = FireReturn.DidNotFire;
						controller_simManager.LockInputUntilRelease();
					}					
										
					else
					{
						_receiver.chamberState = ChamberState.Fired;
						returnValue = FireReturn.Fired;
					}
				break;
		
				// Full leaves input unlocked, so each call while the trigger is held fires again.
				case FireModes.Full:
					_receiver.chamberState = ChamberState.Fired;
					returnValue = FireReturn.Fired;
				break;				
			}			
		}
		
		return returnValue;
	}
	
	public  IEnumerator FireSingleShot ()
	{
		// Needs the bolt Returned and a loaded chamber; it does not use CheckIfWeaponCanFire, so
		// fire mode and burst count have no effect.
		if (_slide.position == SlidePosition.Returned && _receiver.chamberState == ChamberState.Loaded)
		{
			controller_simManager.LockInput (true);
			
			controller_weaponManager.PlayFireAnimation (FireAnimation.Fire);
			controller_weaponManager.PlayFireSound();			
			_receiver.chamberState = ChamberState.Fired;
			
			yield return StartCoroutine (controller_simManager.AnimationWait (SimWeaponManager.WEAPON));
			controller_simManager.LockInput (false);
		}
		
		else
			DontFire ();
	}
	
	public  void DontFire ()
	{
		// Locking until release makes the empty click sound once per pull.
		controller_simManager.LockInputUntilRelease ();		
		controller_simManager.PlaySound (controller_weaponManager.fireSounds.empty);
	}
}
