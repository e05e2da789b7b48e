using UnityEngine;

/// <summary>
/// The common part of an attachment on the weapon. attachmentToLoad names the mesh an
/// Attachment_SubstituteMesh loads under "pRail/"; a preview-only attachment changes nothing on
/// the weapon; useSimControls is set when it sits on the simulator's weapon rather than the range
/// gun. Its start sends SubstituteMesh and then InitAttachment to the parts on its object, and
/// RemoveAttachment sends them KillAttachment.
/// </summary>
[System.Serializable]
public class Attachment_BaseLogic : MonoBehaviour {
	public bool previewOnly;
	public bool useSimControls;
	public string attachmentToLoad;
	public AttachmentConnectionType attachmentConnectionType;
	// The rail or mod point it sits on and the store item it is, set by whoever put it there
	[System.NonSerialized] public Transform attachPoint;
	[System.NonSerialized] public StoreItem storeItem;
	// The ends of its mesh
	[System.NonSerialized] public Transform attachStart;
	[System.NonSerialized] public Transform attachEnd;

	// Runs after whoever put it on has set the fields above; the mesh that fits the weapon comes
	// first, so the parts start on the finished attachment
	public virtual void Start () {
		SendMessage("SubstituteMesh", SendMessageOptions.DontRequireReceiver);
		SendMessage("InitAttachment", SendMessageOptions.DontRequireReceiver);
	}

	// Takes a Z_AttachStart or Z_AttachEnd marker as one end of the attachment
	public virtual void RegisterBoundary (Transform boundary) {
		if (boundary.name == "Z_AttachStart") attachStart = boundary;
		else attachEnd = boundary;
	}

	// Takes the attachment off the weapon: its parts undo what they did, then it goes
	public virtual void RemoveAttachment () {
		SendMessage("KillAttachment", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
