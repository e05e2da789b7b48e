/*
 * Map-view tab that shows its plain background or its selected background and angle layers by
 * setting them white or clear. It reports its index through a callable supplied with SetDelegate.
 */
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
	/// Stays -1 until SetIndex assigns a position.
	/// </summary>
	public int tabIndex = -1;
	
	// FUNCTIONS //
	public virtual void SetSelected( bool setIsSelected ) {
		var selectedLayerColor = new Color();
		var plainLayerColor = new Color();

		if( setIsSelected ) {
			selectedLayerColor = Color.white;
			plainLayerColor = Color.clear;
			isSelected = true;
		}
		else {
			plainLayerColor = Color.white;
			selectedLayerColor = Color.clear;
			isSelected = false;
		}

		bkg.SetColor(plainLayerColor);
		bkgSel.SetColor(selectedLayerColor);
		angleSel.SetColor(selectedLayerColor);
	}
	
	public virtual bool GetSelected() {
		return isSelected;
	}

	public virtual void CallDelegate() {
		// If no delegate is set, the call does nothing; otherwise the second argument is always
		// true.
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
