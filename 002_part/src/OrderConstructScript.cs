/*
 * Drives the visual state of one attach point through named child objects under indRoot.
 * CacheMyIndicators must run first, because every other method uses the child references it fills
 * in. ResetIndicator hides all state children and enables the collider. The Show methods then turn
 * on exactly one child, chosen by pointUnlocked and whether attachedObject is set. The subclasses
 * add attachment data alongside this state.
 */
using UnityEngine;
using System;
using JsonFx.Json;

[Serializable]
public class Indicator
{
	public GameObject indRoot;
	public GameObject indSelEmp;
	public GameObject indSelOcc;
	public GameObject indUnsEmp;
	public GameObject indUnsOcc;
	public GameObject indLocked;
	public SphereCollider indCollider;
	public Transform attachPoint;
	public GameObject attachedObject;
	public string attachName;
	public bool pointUnlocked;

	/// <summary>
	/// The lookups go by exact child names, so renaming a child in the hierarchy breaks this
	/// lookup.
	/// </summary>
	public virtual void CacheMyIndicators () {
		var indT = indRoot.transform;
		indSelEmp = indT.Find("SelEmpty").gameObject;
		indSelOcc = indT.Find("Sel").gameObject;
		indUnsEmp = indT.Find("UnselEmpty").gameObject;
		indUnsOcc = indT.Find("Unsel").gameObject;
		indLocked = indT.Find("Locked").gameObject;
	}

	/// <summary>
	/// The Show methods only switch a child on, so call this beforehand or earlier states stay
	/// visible.
	/// </summary>
	public virtual void ResetIndicator () {
		indRoot.SetActive(true);
		indCollider.enabled = true;
		indSelEmp.SetActive(false);
		indSelOcc.SetActive(false);
		indUnsEmp.SetActive(false);
		indUnsOcc.SetActive(false);
		indLocked.SetActive(false);
	}

	/// <summary>
	/// Resetting first leaves every state child off, so re-enabling the root later shows nothing
	/// stale.
	/// </summary>
	public virtual void DisableIndicator () {
		ResetIndicator();
		indRoot.SetActive(false);
		indCollider.enabled = false;
	}

	/// <summary>
	/// For example, an unlocked point with an attachedObject shows Sel, and without one shows
	/// SelEmpty; a locked point shows Locked instead.
	/// </summary>
	public virtual void ShowSelected () {
		if (pointUnlocked) {
			if (attachedObject) indSelOcc.SetActive(true);
			else indSelEmp.SetActive(true);
		} else {
			ShowLocked();
		}
	}

	public virtual void ShowUnselected () {
		if (pointUnlocked) {
			if (attachedObject) indUnsOcc.SetActive(true);
			else indUnsEmp.SetActive(true);
		} else {
			ShowLocked();
		}
	}
		
	/// <summary>
	/// The collider is disabled here, and only ResetIndicator enables it again.
	/// </summary>
	public virtual void ShowLocked () {
		indCollider.enabled = false;
		indLocked.SetActive(true);
	}
}

[Serializable]
public class AttachmentIndicator : Indicator
{
	public Attachment attachment;
}

[Serializable]
public class UpgradeIndicator : Indicator
{
	public UpgradeAttachment attachment;
	public AttachmentIndicator[] attachIndicators;
	public UpgradeAttachment[] compatibleUpgrades;
	public UpgradeAttachment[] meshSwapUpgrades;
	public GameObject attachedMesh;
	public bool isWarsaw;
	public Transform warsawMount;
}
