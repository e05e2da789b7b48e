using UnityEngine;
using System.Collections;

/// <summary>
/// A range target. SpawnedRangeHandler places it, sets its health, movement and ids, and pops it up
/// and drops it during the round. Type ID 0 is a main target, 1 a multi target, 2 a hostage.
/// </summary>
[System.Serializable]
public class TargetHandler : MonoBehaviour
{
	public TargetType targetType;
	public Animation targetAnim;
	public GameObject targetContainer;
	public int maxDamage;
	public int thisTargetTypeID;
	public int thisTargetArrayID;
	public float shootDelay;
	public bool targetMustMove;
	public bool targetHasMovement;
	public Vector3 targetMoveOffset;
	public float targetMoveSpeed;
	public TargetMoveType targetMovementEndAction;
	/// <summary>
	/// Name of the hostage placed with this target, if any.
	/// </summary>
	public string hostageTargetName;
	public bool isReady;
	public bool instantDeath;
	public bool isShootyTarget;
	public bool zombieRunner;

	public virtual void TargetPopup()
	{
		throw new System.NotImplementedException("range");
	}

	/// <summary>
	/// Pops up a target that carries a hostage.
	/// </summary>
	public virtual void TargetPopup(GameObject hostageObject)
	{
		throw new System.NotImplementedException("range");
	}

	/// <summary>
	/// Pops up a hostage beside its hostile target, at the given local position.
	/// </summary>
	public virtual void TargetPopup(GameObject hostileTarget, Vector3 hostagePosition)
	{
		throw new System.NotImplementedException("range");
	}

	public virtual void TargetDrop()
	{
		throw new System.NotImplementedException("range");
	}

	// A shot of the range gun hit the target: it takes the damage, and drops and scores when it is
	// done
	public virtual void TargetHit(RaycastHit hit, float damage)
	{
		throw new System.NotImplementedException("range");
	}

	/// <summary>
	/// Drops a hostage together with the hostile target it stands by.
	/// </summary>
	public virtual IEnumerator HostageTargetDrop(Transform hostileTarget, Vector3 hostagePosition)
	{
		throw new System.NotImplementedException("range");
	}

	public virtual void ShowNomination(int iconIndex)
	{
		throw new System.NotImplementedException("range");
	}

	public virtual void PlayClothImpactAudio()
	{
		throw new System.NotImplementedException("range");
	}
}
