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
		activeRailDirection = RailDirection(railName);
		if (railName.Contains("Barrel")) activeConnectionType = AttachmentConnectionType.Barrel;
		else if (railName.Contains("Stock")) activeConnectionType = AttachmentConnectionType.Stock;
		else if (railName.Contains("Magazine")) activeConnectionType = AttachmentConnectionType.Magazine;
		else activeConnectionType = AttachmentConnectionType.Picatinny;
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

	// Whether the weapon has a rail facing railDirection; includeUpgrades also counts a rail that
	// an upgrade on one of its mod points would add
	public virtual bool SearchForRailDirection (Direction railDirection, bool includeUpgrades) {
		foreach (Transform rail in GetComponentsInChildren(typeof(Transform)))
			if (rail.gameObject.tag == "PRail" && RailDirection(rail.name) == railDirection)
				return true;
		return includeUpgrades && GetCompatibleUpgradesForDirection(railDirection).length > 0;
	}

	// The StoreItems of the upgrades that add a rail facing railDirection to the weapon: the
	// mounts available for the weapon, when it has a mod point facing that way
	public virtual Array GetCompatibleUpgradesForDirection (Direction railDirection) {
		Array upgrades = new Array();
		bool pointFound = false;
		foreach (Transform point in GetComponentsInChildren(typeof(Transform)))
			if (point.gameObject.tag == "UpgradePoint" && ModPointDirection(point.name) == railDirection)
				pointFound = true;
		if (!pointFound) return upgrades;
		// A status of -1 marks an item the weapon can't take
		foreach (StoreItem item in GlobalControl.productList)
			if (item is UpgradeAttachment && item.itemPurchaseStatus[GlobalControl.GetActiveWeaponID()] > -1)
				upgrades.Add(item);
		return upgrades;
	}

	// The side a rail faces, read from its name: the barrel and magazine mounts, or a Picatinny
	// rail's side (a stock faces none)
	private static Direction RailDirection (string railName) {
		if (railName.Contains("Barrel")) return Direction.Barrel;
		if (railName.Contains("Stock")) return Direction.None;
		if (railName.Contains("Magazine")) return Direction.Magazine;
		if (railName.Contains("Up")) return Direction.Up;
		if (railName.Contains("Down")) return Direction.Down;
		if (railName.Contains("Left")) return Direction.Left;
		if (railName.Contains("Right")) return Direction.Right;
		return Direction.None;
	}

	// The side the rail faces that a mount on the mod point adds (Up_1Scope, Up_2Grip, Up_3RSide,
	// Up_4LSide): a scope mount on top, a grip below, a side mount to its side
	private static Direction ModPointDirection (string pointName) {
		if (pointName.Contains("Scope")) return Direction.Up;
		if (pointName.Contains("Grip")) return Direction.Down;
		if (pointName.Contains("RSide")) return Direction.Right;
		if (pointName.Contains("LSide")) return Direction.Left;
		return Direction.None;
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
