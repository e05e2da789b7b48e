/*
 * A store item for a weapon attachment whose constructor fixes the item type as Attachment and the
 * currency as prize money, then keeps the attachment's kind, its further kinds and its
 * magnification.
 */
using UnityEngine;

/// <summary>
/// An attachment bought per weapon; magnification is for scopes.
/// </summary>
[System.Serializable]
public class Attachment : StoreItem {
	public AttachmentType attachmentType;
	public AttachmentType[] additionalTypes;
	public float magnification;

	/// <summary>
	/// Leaves every field at its default, so additionalTypes is null and magnification is 0.
	/// </summary>
	public Attachment() {}
	public Attachment (string nameOfItem, string shortNameOfItem, string descriptionOfItem, int priceOfItem, int coinPriceOfItem,
		AttachmentType attachmentType, AttachmentType[] additionalTypes, float magnification)
		: base(nameOfItem, shortNameOfItem, descriptionOfItem, priceOfItem, coinPriceOfItem, TypeOfItem.Attachment, CurrencyType.PrizeMoney) {
		this.attachmentType = attachmentType;

		this.additionalTypes = additionalTypes;

		this.magnification = magnification;
	}
}
