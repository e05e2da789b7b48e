using UnityEngine;

/// <summary>
/// The common part of an attachment on the weapon. attachmentToLoad names its prefab under
/// "pRail/"; a preview-only attachment changes nothing on the weapon; useSimControls is set when
/// it sits on the simulator's weapon rather than the range gun.
/// </summary>
[System.Serializable]
public class Attachment_BaseLogic : MonoBehaviour {
	public bool previewOnly;
	public bool useSimControls;
	public string attachmentToLoad;
	public AttachmentConnectionType attachmentConnectionType;

	// Takes a Z_AttachStart or Z_AttachEnd marker as one end of the attachment
	public virtual void RegisterBoundary (Transform boundary) {
		throw new System.NotImplementedException("simulator");
	}
}
