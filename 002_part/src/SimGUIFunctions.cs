using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The simulator's on-weapon interface: the attachment rails and mod points and their markers,
/// the rail searches of the upgrade screens, the trigger colliders and the tutorial text.
/// </summary>
[System.Serializable]
public class SimGUIFunctions : MonoBehaviour {
	// When set, a magazine attachment takes this transform's local rotation
	public Transform rotationOverride;
	public StoreItem[] compatibleStocks = new StoreItem[0];

	// The rail or mod point touched last, how parts join it and the side it faces
	private Transform activePoint;
	private AttachmentConnectionType activeConnectionType;
	private Direction activeRailDirection;
	private SpriteText tutorialDisplay;

	public virtual void Awake () {
		// Attachments read the weapon's interface from here (a magazine's rotationOverride)
		GlobalControl.CURRENTSIMGUIFUNCTIONS = this;
		tutorialDisplay = (SpriteText)GameObject.Find("UI-Master/SimTutorialText").GetComponent(typeof(SpriteText));
		// The rails and mod points take touches only while the selection ribbon is up
		SetIndicatorDisplay(false);
	}

	// Makes the touched rail the active attachment point. The rail's name says how parts join it:
	// A_Barrel, A_Stock, a magazine point, else a Picatinny rail named by the side it faces
	// (A_PRail_Up, A_UPRail1Up_1Scope)
	public virtual void SetAttachmentIndex (GameObject railHit) {
		activePoint = railHit.transform;
		string railName = railHit.name;
		activeRailDirection = Direction.None;
		if (railName.Contains("Barrel")) {
			activeConnectionType = AttachmentConnectionType.Barrel;
			activeRailDirection = Direction.Barrel;
		} else if (railName.Contains("Stock")) {
			activeConnectionType = AttachmentConnectionType.Stock;
		} else if (railName.Contains("Magazine")) {
			activeConnectionType = AttachmentConnectionType.Magazine;
			activeRailDirection = Direction.Magazine;
		} else {
			activeConnectionType = AttachmentConnectionType.Picatinny;
			if (railName.Contains("Up")) activeRailDirection = Direction.Up;
			else if (railName.Contains("Down")) activeRailDirection = Direction.Down;
			else if (railName.Contains("Left")) activeRailDirection = Direction.Left;
			else if (railName.Contains("Right")) activeRailDirection = Direction.Right;
		}
	}

	// Makes the touched mod point the active upgrade point
	public virtual void SetUpgradeAttachmentIndex (GameObject upgradePointHit) {
		activePoint = upgradePointHit.transform;
		activeConnectionType = AttachmentConnectionType.Upgrade;
		activeRailDirection = Direction.None;
	}

	public virtual AttachmentConnectionType GetActiveConnectionType () {
		return activeConnectionType;
	}

	public virtual Direction GetActiveRailDirection () {
		return activeRailDirection;
	}

	// Where the selection ribbon puts the attachment it is given
	public virtual Transform GetActiveAttachPoint () {
		return activePoint;
	}

	// Whether the weapon has a rail facing railDirection
	public virtual bool SearchForRailDirection (Direction railDirection, bool includeUpgrades) {
		throw new System.NotImplementedException("store");
	}

	// The StoreItems of the upgrades that add a rail facing railDirection to the weapon
	public virtual Array GetCompatibleUpgradesForDirection (Direction railDirection) {
		throw new System.NotImplementedException("store");
	}

	public virtual void SetTutorialText (string tutorialText) {
		tutorialDisplay.Text = tutorialText;
	}

	public virtual void ShowTutorialText (bool show) {
		tutorialDisplay.Hide(!show);
	}

	// The weapon's own controls (the colliders under Triggers) on or off
	public virtual void ToggleSimTriggers (bool enable) {
		foreach (Collider trigger in transform.Find("Triggers").GetComponentsInChildren(typeof(Collider)))
			trigger.enabled = enable;
	}

	// The rails and mod points answer touches only while shown
	public virtual void SetIndicatorDisplay (bool show) {
		foreach (Collider marker in GetComponentsInChildren(typeof(Collider)))
			if (marker.gameObject.tag == "PRail" || marker.gameObject.tag == "UpgradePoint")
				marker.enabled = show;
	}
}
