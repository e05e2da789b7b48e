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
	// When and where it came up, the damage it took since (TargetHit) and whether it shot since
	public float popupTime;
	public Vector3 popupPosition;
	public float damageTaken;
	public bool hasShot;
	// The sound of a shot through the alley's paper target
	public AudioClip clothImpactAudio;

	// Comes up and can be hit: its up time and the damage it took start over
	public virtual void TargetPopup()
	{
		isReady = true;
		popupTime = Time.time;
		popupPosition = transform.position;
		damageTaken = 0f;
		hasShot = false;
		if (targetAnim)
			targetAnim.Play("PopUp");
	}

	// While up: a target with movement goes from where it came up toward that place +
	// targetMoveOffset at targetMoveSpeed, and at the end goes back and forth (PingPong), drops
	// (Drop) or stays (Stop); a shooting target still up after shootDelay shoots the player once
	public virtual void Update()
	{
		if (!isReady)
			return;
		float upTime = Time.time - popupTime;
		float length = targetMoveOffset.magnitude;
		if (targetMoveSpeed > 0f && length > 0f)
		{
			float travelled = targetMoveSpeed * upTime;
			float along = targetMovementEndAction == TargetMoveType.PingPong ? Mathf.PingPong(travelled, length) : Mathf.Min(travelled, length);
			transform.position = popupPosition + targetMoveOffset * (along / length);
			if (travelled >= length && targetMovementEndAction == TargetMoveType.Drop)
			{
				TargetDrop();
				return;
			}
		}
		if (isShootyTarget && !hasShot && upTime >= shootDelay)
		{
			hasShot = true;
			RangeEvent.playerHealth -= GlobalControl.CURRENTRANGEHANDLER.targetShotDamage;
		}
	}

	/// <summary>
	/// Pops up a target that carries a hostage.
	/// </summary>
	public virtual void TargetPopup(GameObject hostageObject)
	{
		hostageTargetName = hostageObject.name;
		TargetPopup();
	}

	/// <summary>
	/// Pops up a hostage beside its hostile target, at the given local position.
	/// </summary>
	public virtual void TargetPopup(GameObject hostileTarget, Vector3 hostagePosition)
	{
		transform.parent = hostileTarget.transform;
		transform.localPosition = hostagePosition;
		TargetPopup();
	}

	// Goes down and out of play. A hostile target still up when it drops was missed, which ends the
	// streak
	public virtual void TargetDrop()
	{
		if (isReady && targetType != TargetType.Civilian && thisTargetTypeID != 2)
			GlobalControl.CURRENTRANGEHANDLER.streak = 0;
		isReady = false;
		GlobalControl.RANGETARGETSDROPPED++;
		gameObject.SetActive(false);
	}

	// A shot of the range gun hit the target: it takes the damage, and drops and scores when it is
	// done
	public virtual void TargetHit(RaycastHit hit, float damage)
	{
		// The alley's paper target keeps the hole and scores nothing
		PaperTargetHandler paper = (PaperTargetHandler)GetComponent(typeof(PaperTargetHandler));
		if (paper)
		{
			paper.AttachDecal(hit.point);
			return;
		}
		// A target that is down takes no more hits
		if (!isReady)
			return;
		SpawnedRangeHandler range = GlobalControl.CURRENTRANGEHANDLER;
		MenuInterface menu = range.menuInterface;
		if (targetType == TargetType.Civilian || thisTargetTypeID == 2)
		{
			// A civilian or a hostage goes down and costs points and the streak; the round counts
			// the hostages shot (three end it)
			isReady = false;
			TargetDrop();
			range.streak = 0;
			range.score -= range.civilianPenalty;
			if (thisTargetTypeID == 2)
				range.hostagesShot++;
			else
				range.civiliansShot++;
			menu.StartCoroutine_Auto(menu.RangeScore("-" + range.civilianPenalty, hit.point, "CIVILIAN", 1f, -range.civilianPenalty, 0f));
			return;
		}
		range.shotsHit++;
		damageTaken += damage;
		if (!instantDeath && damageTaken < maxDamage)
			return;
		// Down: its points, the time bonus for the share of its up time left and the streak's
		// bonus. For example, down after 1 s of 3 s as the third of a streak: 100 + 67 + 20.
		isReady = false;
		TargetDrop();
		GlobalControl.RANGETARGETSHIT++;
		range.streak++;
		range.longestStreak = Mathf.Max(range.longestStreak, range.streak);
		int timeBonus = Mathf.RoundToInt(range.maxTimeBonus * Mathf.Clamp01(1f - (Time.time - popupTime) / range.targetUpTime));
		int points = range.targetPoints + timeBonus + range.streakBonus * Mathf.Min(range.streak - 1, 10);
		range.timeBonus += timeBonus;
		range.score += points;
		range.lastRay = hit;
		range.lastRayKnown = true;
		menu.StartCoroutine_Auto(menu.RangeScore("+" + points, hit.point, range.streak > 1 ? "STREAK x" + range.streak : "HIT", 1f, points, 0f));
	}

	// The hostile target went down: the hostage leaves it for the container, where it stood beside
	// it, goes down (its pop-down) and out of play.
	public virtual IEnumerator HostageTargetDrop(Transform hostileTarget, Vector3 hostagePosition)
	{
		isReady = false;
		transform.parent = targetContainer.transform;
		transform.position = hostileTarget.TransformPoint(hostagePosition);
		if (targetAnim)
		{
			targetAnim.Play("PopDown");
			yield return new WaitForSeconds(targetAnim["PopDown"].length);
		}
		TargetDrop();
	}

	// Shows the icon of that weapon (NominatedIconType) on the target, the others hidden
	public virtual void ShowNomination(int iconIndex)
	{
		foreach (Transform icon in transform.Find("TargetStrut/Target/NominationIcons"))
			icon.gameObject.SetActive(icon.name == "Icon_" + (NominatedIconType)iconIndex);
	}

	// A shot through the paper target sounds where the target is
	public virtual void PlayClothImpactAudio()
	{
		AudioHandler.PlaySoundAtPoint(transform.position, clothImpactAudio);
	}
}
