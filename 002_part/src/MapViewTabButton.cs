using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class MapViewTabButton : MonoBehaviour {

	// FIELDS //
	public UIButton bkg;
	public UIButton bkgSel;
	public UIButton angleSel;
	private bool isSelected = false;
	private ICallable delegateFunction;

	/// <summary>
	/// Stays -1 until SetIndex is called, and CallDelegate passes whatever value is held.
	/// </summary>
	public int tabIndex = -1;
	
	// FUNCTIONS //
	public virtual void SetSelected( bool setIsSelected ) {
		var hideBkg = new Color();
		var hideBkgSel = new Color();

		if( setIsSelected ) {
			hideBkg = Color.white;
			hideBkgSel = Color.clear;
			isSelected = true;
		}
		else {
			hideBkgSel = Color.white;
			hideBkg = Color.clear;
			isSelected = false;
		}

		// White shows a layer and clear hides it, so exactly one background set is visible.
		bkg.SetColor(hideBkgSel);
		bkgSel.SetColor(hideBkg);
		angleSel.SetColor(hideBkg);
	}
	
	public virtual bool GetSelected() {
		return isSelected;
	}

	public virtual void CallDelegate() {
		// Arguments are the tab index and true; nothing is sent when no delegate is set.
		if(delegateFunction != null) delegateFunction.Call(new object[] { tabIndex, true });
	}

	public virtual void SetDelegate( ICallable newFunc ) {
		delegateFunction = newFunc;
	}

	public virtual void SetIndex( int newIndex ) {
		tabIndex = newIndex;
	}

	public virtual int GetIndex() {
		return tabIndex;
	}

	// MAIN //
	public virtual void Main() {}

}
