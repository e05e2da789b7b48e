/*
 * Configures a tutorial popup that points at a spot on screen. The SetupPopup overloads set the
 * body text and optionally the button label, place the pointer in world space, put the popup above
 * or below it, shift it sideways and store a callback. Layout sets only the local x and y of align
 * from the tuned sizes. ButtonPressed dismisses the panel, plays the UI click sound and runs the
 * stored callback.
 */
using Boo.Lang;
using UnityEngine;

public class TutorialPopupHandler : MonoBehaviour {
	public Transform align;
	public UIButton bodyText;
	public UIButton okayBtn;
	public Transform pointer;
	public UIButton pointerBtn;
	
	/// <summary>
	/// Callback for the button press; when null, a press only dismisses the panel and plays the
	/// sound.
	/// </summary>
	private ICallable delegateFunction;
	
	public float pointerHeight;
	public float pointerWidth;
	public float popupHeight;
	public float popupOffset;
	public UIBistateInteractivePanel panel;
	
	public virtual void ButtonPressed() {
		panel.Dismiss();
		AudioHandler.PlayUISound(AudioHandler.aUIButton);
		if (delegateFunction != null) {
			// ICallable.Call takes an argument array, so the callback is called with an empty one.
			delegateFunction.Call(new object[0]);
		}
	}
	
	public virtual void SetupPopup(string newText, string newBtnText, Vector3 newPos, bool isUp, bool isOffset, bool isPointerRight, ICallable newDelegate) {
		SetMainText(newText);
		SetButtonText(newBtnText);
		SetPointPosition(newPos);
		SetVerticalStateUp(isUp);
		SetOffset(isOffset, isPointerRight);
		SetDelegate(newDelegate);
		// This overload always leaves the okay button active.
		DeactivateButton(false);
	}
	
	/// <summary>
	/// No button label is set here, so the label from an earlier setup stays.
	/// </summary>
	public virtual void SetupPopup(string newText, Vector3 newPos, bool isUp, bool isOffset, bool isPointerRight, ICallable newDelegate, bool deactivateBtn) {
		SetMainText(newText);
		SetPointPosition(newPos);
		SetVerticalStateUp(isUp);
		SetOffset(isOffset, isPointerRight);
		SetDelegate(newDelegate);
		DeactivateButton(deactivateBtn);
	}
	
	public virtual void SetMainText(string newText) {
		bodyText.Text = newText;	
	}
	
	public virtual void SetButtonText(string newBtnText) {
		// The label is shown in upper case; a null newBtnText throws here.
		okayBtn.Text = newBtnText.ToUpper();	
	}
	
	public virtual void DeactivateButton(bool isDeactivated) {
		okayBtn.gameObject.SetActive(!isDeactivated);	
	}
	
	public virtual void SetDelegate(ICallable newFunc) {
		delegateFunction = newFunc;	
	}
	
	/// <summary>
	/// Up sets align.y to pointerHeight; down sets it to -(pointerHeight + popupHeight), so
	/// pointerHeight 20 and popupHeight 100 give -120. The down case also negates the pointer
	/// button's width and height, both as fields and through SetSize.
	/// </summary>
	public virtual void SetVerticalStateUp(bool isUp) {
	if (isUp) {
		Vector3 newUpV3 = align.localPosition;
		newUpV3.y = pointerHeight;
		align.localPosition = newUpV3;
	
		pointerBtn.width = pointerWidth;
		pointerBtn.height = pointerHeight;
	    pointerBtn.SetSize(pointerWidth, pointerHeight);
	} else {
		Vector3 newDownV3 = align.localPosition;
		newDownV3.y = -pointerHeight - popupHeight;
		align.localPosition = newDownV3;

		pointerBtn.width = -pointerWidth;
		pointerBtn.height = -pointerHeight;
		pointerBtn.SetSize(-pointerWidth, -pointerHeight);
	}
	}
	
	public virtual void SetPointPosition(Vector3 newPos) {
		// Only x and y come from newPos; the pointer keeps its own z.
		pointer.position = new Vector3(newPos.x, newPos.y, pointer.position.z);
	}
	
	/// <summary>
	/// The popup moves to the side opposite the pointer: pointer right gives x = -popupOffset,
	/// pointer left gives +popupOffset, and no offset gives x = 0. The y set by SetVerticalStateUp
	/// is kept.
	/// </summary>
	public virtual void SetOffset(bool isOffset, bool isPointerRight) {
	if (isOffset) {
		if (isPointerRight) {
			Vector3 newOffPosV3 = align.localPosition;
			newOffPosV3.x = -popupOffset;
			align.localPosition = newOffPosV3;
		} else {
			Vector3 newOffPosV3b = align.localPosition;
			newOffPosV3b.x = popupOffset;
			align.localPosition = newOffPosV3b;
		}
	} else {
		Vector3 zeroOffPosV3 = align.localPosition;
		zeroOffPosV3.x = 0;
		align.localPosition = zeroOffPosV3;
	}
	}
	
	public virtual void ResetOffset() {
		SetOffset(false, false);
	}
}
