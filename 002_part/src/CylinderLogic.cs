/*
 * Spins and reloads a revolver-style cylinder. A vertical swipe sets the spin direction and starts
 * SpinCylinder, which turns the cylinder one full turn over several frames. HandleLatch opens the
 * cylinder, plays reload animation 0 and starts shake polling. FixedUpdate then watches the
 * accelerometer, or the R key, and runs ReloadCylinder once, which ends in ReloadComplete. Awake
 * fills the manager references only on objects tagged LocalControl, and every other method relies
 * on those references being set. Input stays locked from the swipe until the spin finishes, and
 * ReloadComplete unlocks it again.
 */
using System;
using UnityEngine;

[Serializable]
public class CylinderLogic : MonoBehaviour
{
	public bool simControls;

	public CylinderProperties _cylinder;

	public bool cylinderOpen;

	public bool pollForShake;

	public float deviceAcceleration;

	public int cylinderSpinSpeed;

	public SimWeaponManager managerWeapon;

	public SimManager managerSim;

	public SimShellManager managerShells;

	public bool doSpin;

	public float rotationLeft;

	public bool invertSpin;

	private float newRotation;

	/// <summary>
	/// Defaults: a speed multiplier of 16 and a full 360-degree turn for each spin.
	/// </summary>
	public CylinderLogic()
	{
		cylinderSpinSpeed = 16;
		rotationLeft = 360f;
	}

	public virtual void Awake()
	{
		if (gameObject.tag == "LocalControl")
		{
			simControls = true;
			managerWeapon = (SimWeaponManager)gameObject.GetComponent(typeof(SimWeaponManager));
			managerSim = (SimManager)gameObject.GetComponent(typeof(SimManager));
			managerShells = (SimShellManager)gameObject.GetComponent(typeof(SimShellManager));
			_cylinder = managerWeapon.cylinderProperties;
		}
	}

	public virtual void HandleCylinder()
	{
		Direction direction;
		direction = Direction.None;
		// Down is tested first, so if both tests pass the spin counts as Down; 0.25 is the swipe
		// resistance passed to SimManager.
		if (managerSim.TestForSwipe(0.25f, Direction.Down))
        {
			direction = Direction.Down;
        }
		else if (managerSim.TestForSwipe(0.25f, Direction.Up))
        {
			direction = Direction.Up;
        }
		if (direction != Direction.None)
		{
			// Input stays locked for the whole spin; SpinCylinder unlocks it only once
			// rotationLeft reaches zero.
			managerSim.LockInputUntilRelease();
			managerSim.LockInput(true);
			managerWeapon.TriggerMagazineSound(MagazineSound.MagBump);
			// The mapping is mirrored by view side: on the Right side a Down swipe turns forward,
			// and on any other side a Down swipe turns inverted.
			if (managerSim.GetActiveViewSide() == Direction.Right)
            {
				if (direction == Direction.Down)
				{
					invertSpin = false;
				}
				else
                {
					invertSpin = true;
                }
            }
			else if (direction == Direction.Down)
			{
				invertSpin = true;
			}
			else
            {
				invertSpin = false;
            }

			// If a spin is already running, SpinCylinder returns at once, but the running loop
			// reads this reset value and goes on for another full turn.
			rotationLeft = 360;
			StartCoroutine(SpinCylinder());
		}
	}

	public virtual System.Collections.IEnumerator SpinCylinder()
	{
		if (doSpin)
		{
			yield break;
		}
		// The step is fixed from the first frame's deltaTime and reused on every later frame; for
		// example, increment 60, speed 16 and deltaTime 0.02 give 19.2 degrees, so 360 takes 18
		// steps and then a final 14.4.
		newRotation = _cylinder.increment * (float)cylinderSpinSpeed * Time.deltaTime;
		doSpin = true;
		while (doSpin)
		{
			if (!(rotationLeft <= 0f))
			{
				// The last step turns only what is left, so the spin ends on a chamber
				newRotation = Mathf.Min(newRotation, rotationLeft);
				rotationLeft -= newRotation;
				if (invertSpin)
				{
					_cylinder.cylinder.Rotate(-newRotation, 0f, 0f);
				}
				else
				{
					_cylinder.cylinder.Rotate(newRotation, 0f, 0f);
				}
			}
			else
			{
				// Ending the spin takes one more frame after the last rotation, and only then is
				// input released.
				doSpin = false;
				managerSim.LockInput(false);
			}
			yield return null;
		}
	}

	public virtual void IncrementCylinder()
	{
	}

	public virtual System.Collections.IEnumerator HandleLatch()
	{
		// Only the first call while the cylinder is closed does anything; later calls return at
		// once.
		if (!cylinderOpen)
		{
			cylinderOpen = true;
			managerWeapon.RequestReloadAnimation(0);
			yield return StartCoroutine(managerSim.AnimationWait(SimWeaponManager.WEAPON));
			// Resetting the filter means shake detection starts from a zero baseline.
			deviceAcceleration = 0f;
			pollForShake = true;
		}
	}

	public virtual System.Collections.IEnumerator ReloadCylinder()
	{
		managerWeapon.RequestReloadAnimation(1);
		yield return StartCoroutine(managerSim.AnimationWait(SimWeaponManager.WEAPON));
		managerWeapon.RequestReloadAnimation(2);
		yield return StartCoroutine(managerSim.AnimationWait(SimWeaponManager.WEAPON));
		ReloadComplete();
	}

	public virtual void ReloadComplete()
	{
		// Ammo is restored and the chamber states are reset before the cylinder counts as closed
		// and input is released.
		managerWeapon.SetAmmoFromCurrentMag();
		_cylinder.ResetChamberStates();
		cylinderOpen = false;
		managerSim.LockInput(false);
	}

	public virtual void FixedUpdate()
	{
		if (pollForShake)
		{
			Vector3 acceleration;
			acceleration = Input.acceleration;
			float smoothedAccelerationX;
			// This is a low-pass filter that keeps 10% of the new x reading and 90% of the old
			// value; for example, 0 and then x = 1 gives 0.1.
			smoothedAccelerationX = acceleration.x * 0.1f + deviceAcceleration * 0.9f;
			deviceAcceleration = smoothedAccelerationX;
			// A shake is the full reading minus the smoothed x value on all three axes reaching a
			// magnitude of 2.2, or a release of the R key. pollForShake is cleared first, so the
			// reload starts once.
			if (((new Vector3(acceleration.x - smoothedAccelerationX, acceleration.y - smoothedAccelerationX, acceleration.z - smoothedAccelerationX)).magnitude >= 2.2f || Input.GetKeyUp(KeyCode.R)) && cylinderOpen && pollForShake)
			{
				pollForShake = false;
				StartCoroutine(ReloadCylinder());
			}
		}
	}

	public virtual void Main()
	{
	}
}
