using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The attachment selection ribbon of the upgrade screens: opens a part category when a rail or
/// mod point on the weapon is touched, and highlights the rail button.
/// </summary>
[System.Serializable]
public class UpgradeModeManager : MonoBehaviour {
	// Lit to send the player to a rail of the weapon; a touched rail puts it out
	public UIButton railButton;
	public Color highlightColor = Color.yellow;
	// The open category's name, and the button each of its attachments is a copy of
	public SpriteText categoryText;
	public UIButton itemButton;
	public float itemSpacing = 0.4f;
	private List<GameObject> itemButtons = new List<GameObject>();

	// partType: "Barrel", "Stocks", "Magazines", "Scopes", "Accessories", "Warsaw", "Modpoint", null.
	// Lists the attachments of the category that the active weapon can take, a button each, named
	// after the item.
	public virtual void TouchCategorySelected (string partType) {
		railButton.SetColor(Color.white);
		foreach (GameObject button in itemButtons) Destroy(button);
		itemButtons.Clear();
		categoryText.Text = partType;

		foreach (StoreItem item in GlobalControl.productList) {
			if (!InCategory(item, partType) || item.itemPurchaseStatus[GlobalControl.GetActiveWeaponID()] < 0) continue;
			UIButton button = (UIButton)Instantiate(itemButton);
			button.name = item.shortNameOfItem;
			button.transform.parent = itemButton.transform.parent;
			button.transform.localPosition = itemButton.transform.localPosition + new Vector3(itemSpacing * itemButtons.Count, 0f, 0f);
			button.Text = item.nameOfItem;
			button.Data = item;
			button.SetValueChangedDelegate(AttachmentSelected);
			button.gameObject.SetActive(true);
			itemButtons.Add(button.gameObject);
		}
	}

	// Stocks are the weapon's compatible ones; mod points take upgrade mounts
	private static bool InCategory (StoreItem item, string partType) {
		Attachment attachment = item as Attachment;
		switch (partType) {
			case "Barrel": return attachment != null && attachment.attachmentType == AttachmentType.Suppressor;
			case "Magazines": return attachment != null && System.Array.IndexOf(NativeMagazines(), attachment) >= 0;
			case "Scopes": return attachment != null && attachment.attachmentType == AttachmentType.Scope;
			case "Accessories": return attachment != null && (attachment.attachmentType == AttachmentType.Launcher || attachment.attachmentType == AttachmentType.Grip || attachment.attachmentType == AttachmentType.Flashlight);
			case "Stocks": return System.Array.Exists(GlobalControl.CURRENTSIMGUIFUNCTIONS.compatibleStocks, stock => stock.productID == item.productID);
			case "Warsaw":
			case "Modpoint": return item is UpgradeAttachment;
		}
		return false;
	}

	// The magazines that fit the active weapon: its type's calibre, as the upgrade lists take them
	private static Attachment[] NativeMagazines () {
		switch (GlobalControl.ACTIVEWEAPON.weaponType) {
			case WeaponType.SMG:
			case WeaponType.Pistol: return GlobalControl.NATIVEMAGAZINES9X19;
			case WeaponType.Shotgun: return GlobalControl.NATIVEMAGAZINESSLUG;
		}
		return GlobalControl.NATIVEMAGAZINES556;
	}

	// Puts the tapped attachment ("pRail/<shortName>") on the active rail or mod point. What the
	// point holds comes off first, so tapping the attachment it holds only takes that off. One the
	// player does not own yet is offered for purchase instead.
	public virtual void AttachmentSelected (IUIObject button) {
		StoreItem item = (StoreItem)button.Data;
		if (!ItemOwnership.CheckOwnership(item)) {
			MenuInterface.selfReference.ShowPurchaseDecision(item);
			return;
		}
		SimGUIFunctions gui = GlobalControl.CURRENTSIMGUIFUNCTIONS;
		Transform point = gui.GetActiveAttachPoint();
		foreach (Attachment_BaseLogic held in gui.GetComponentsInChildren(typeof(Attachment_BaseLogic))) {
			if (held.attachPoint != point) continue;
			held.RemoveAttachment();
			if (held.storeItem == item) return;
		}

		GameObject attachment = (GameObject)Instantiate(Resources.Load("pRail/" + item.shortNameOfItem), point.position, point.rotation);
		attachment.transform.parent = point;
		Attachment_BaseLogic logic = (Attachment_BaseLogic)attachment.GetComponent(typeof(Attachment_BaseLogic));
		logic.useSimControls = true;
		logic.attachmentConnectionType = gui.GetActiveConnectionType();
		logic.attachPoint = point;
		logic.storeItem = item;
	}

	public virtual void HighlightRailButton () {
		railButton.SetColor(highlightColor);
	}
}
