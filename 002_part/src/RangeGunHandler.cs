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

	// Fires the gun; the fire button calls it when released
	public virtual void HandleRelease () {
		throw new System.NotImplementedException("range");
	}

	// Raises the sights (true) or lowers them (false)
	public virtual IEnumerator Sight (bool sight) {
		throw new System.NotImplementedException("range");
	}

	public virtual void ResetFOV () {
		throw new System.NotImplementedException("range");
	}

	// The impact effect where a shot hit; the range's last hit uses it for the final camera move
	public virtual void ImpactParticle (RaycastHit hit, bool isFinalShot) {
		throw new System.NotImplementedException("range");
	}

	public virtual void AlterMagazineCapacity (int newCapacity) {
		throw new System.NotImplementedException("range");
	}

	public virtual void AttachSuppresor () {
		throw new System.NotImplementedException("range");
	}

	public virtual void TriggerMagazineSound (MagazineSound soundToTrigger) {
		throw new System.NotImplementedException("range");
	}

	public virtual void RequestSlideSound (SlidePosition soundToTrigger) {
		throw new System.NotImplementedException("range");
	}

	public virtual void RequestMuzzleFlash () {
		throw new System.NotImplementedException("range");
	}

	public virtual void RequestShellEjection () {
		throw new System.NotImplementedException("range");
	}
}
