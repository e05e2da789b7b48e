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
	public StoreItem[] compatibleStocks;

	// Makes the touched rail the active attachment point
	public virtual void SetAttachmentIndex (GameObject railHit) {
		throw new System.NotImplementedException("simulator");
	}

	// Makes the touched mod point the active upgrade point
	public virtual void SetUpgradeAttachmentIndex (GameObject upgradePointHit) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual AttachmentConnectionType GetActiveConnectionType () {
		throw new System.NotImplementedException("simulator");
	}

	public virtual Direction GetActiveRailDirection () {
		throw new System.NotImplementedException("simulator");
	}

	// Whether the weapon has a rail facing railDirection
	public virtual bool SearchForRailDirection (Direction railDirection, bool includeUpgrades) {
		throw new System.NotImplementedException("simulator");
	}

	// The StoreItems of the upgrades that add a rail facing railDirection to the weapon
	public virtual Array GetCompatibleUpgradesForDirection (Direction railDirection) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void SetTutorialText (string tutorialText) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void ShowTutorialText (bool show) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void ToggleSimTriggers (bool enable) {
		throw new System.NotImplementedException("simulator");
	}

	public virtual void SetIndicatorDisplay (bool show) {
		throw new System.NotImplementedException("simulator");
	}
}
