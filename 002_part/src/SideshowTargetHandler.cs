using UnityEngine;

/// <summary>
/// A target on a sideshow mechanism; SideshowMechanismSpawner places it and gives it its index.
/// </summary>
[System.Serializable]
public class SideshowTargetHandler : MonoBehaviour
{
	public int targetIndex;
	public SideshowTargetTriggerType triggerType;
	// Up and open to hits, and hit (it stays down)
	public bool isReady;
	public bool isHit;
	// A target to leave (the yes/no mode), the one to hit now (the designated mode)
	public bool isDontHit;
	public bool isDesignated;
	public SideshowSequencer sequencer;
	// The marks the modes show on it: the cross of a target to leave, the ring of the designated one
	public GameObject dontHitMark;
	public GameObject designatedMark;

	// A target that pops up waits down until its group comes up; any other is up from the start
	public virtual void Init(int targetIndex, SideshowTargetTriggerType triggerType)
	{
		this.targetIndex = targetIndex;
		this.triggerType = triggerType;
		isReady = triggerType == SideshowTargetTriggerType.none;
		gameObject.SetActive(isReady);
	}

	public virtual void SetDontHit(bool state)
	{
		isDontHit = state;
		dontHitMark.SetActive(state);
	}

	public virtual void SetDesignated(bool state)
	{
		isDesignated = state;
		designatedMark.SetActive(state);
	}

	// Comes up unless it was hit
	public virtual void PopUp()
	{
		if (isHit)
			return;
		isReady = true;
		gameObject.SetActive(true);
	}

	public virtual void PopDown()
	{
		isReady = false;
		gameObject.SetActive(false);
	}

	// A shot of the range gun hit it; in the designated mode only the designated one takes hits. It
	// goes down: a target to leave costs the penalty and the streak; any other counts toward the
	// round's hits and scores its points, the time bonus for the share of the round's time left and
	// the streak's bonus, rising from the bullseye (e.g. "+180").
	public virtual void TargetHit(RaycastHit hit)
	{
		if (!isReady || (sequencer.targetMode == sideshowTargetMode.designated && !isDesignated))
			return;
		SpawnedRangeHandler range = GlobalControl.CURRENTRANGEHANDLER;
		MenuInterface menu = range.menuInterface;
		isHit = true;
		PopDown();
		if (isDontHit)
		{
			range.streak = 0;
			range.score -= range.civilianPenalty;
			menu.StartCoroutine_Auto(menu.RangeScore(string.Empty, hit.point, "DON'T HIT", 1f, -range.civilianPenalty, 0f));
			return;
		}
		GlobalControl.RANGETARGETSHIT++;
		range.bullseyes++;
		range.shotsHit++;
		range.streak++;
		range.longestStreak = Mathf.Max(range.longestStreak, range.streak);
		int timeBonus = Mathf.RoundToInt(range.maxTimeBonus * Mathf.Clamp01(1f - (Time.time - range.rangeStartTime) / range.rangeEndTime));
		int points = range.targetPoints + timeBonus + range.streakBonus * Mathf.Min(range.streak - 1, 10);
		range.timeBonus += timeBonus;
		range.score += points;
		GameObject text = (GameObject)Instantiate(Resources.Load("UI-Prefabs/SideshowBullseyeText"), hit.point, Quaternion.identity);
		text.transform.parent = range.bullseyeTextParent.transform;
		((SpriteText)text.GetComponent(typeof(SpriteText))).Text = "+" + points;
		((SideshowBullseyeUIHandler)text.GetComponent(typeof(SideshowBullseyeUIHandler))).Init();
		menu.StartCoroutine_Auto(menu.RangeScore(string.Empty, hit.point, "BULLSEYE", 1f, points, 0f));
		sequencer.TargetDown(this);
	}
}
