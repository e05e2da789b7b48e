/*
 * Drives a ladder button built from stacked UIButton layers. Init caches the layers and the
 * GoldPulse child, and empties the progress bar. SetSelected swaps layer colours and the pulse,
 * and SetProgress scales the bar width; neither does anything until Init has run.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class MapViewLadderButton : MonoBehaviour {

	// FIELDS //

	private bool isSelected = false;
	private bool isInit = false;


	private UIButton bkg;
	private UIButton bkgSel;
	private UIButton icon;
	private UIButton iconSel;
	private UIButton progressBar;
	private float progWidth;
	private GameObject goldPulse;

	// FUNCTIONS //

	/** Initialize button layers - must be called before SetSelected!! */
	public virtual void Init() {
		if(isInit) return;

		// Each field's role is fixed by its index in the background's layers array.
		bkg = (UIButton)GetComponent(typeof(UIButton));
		bkgSel = (UIButton)bkg.layers[0].GetComponent(typeof(UIButton));
		icon = (UIButton)bkg.layers[1].GetComponent(typeof(UIButton));
		iconSel = (UIButton)bkg.layers[2].GetComponent(typeof(UIButton));
		progressBar = (UIButton)bkg.layers[4].GetComponent(typeof(UIButton));
		// Full width is recorded once, before SetProgress shrinks the bar, so fractions always
		// scale against the original size.
		progWidth = progressBar.width;

		goldPulse = transform.Find("GoldPulse").gameObject;
		goldPulse.SetActive(false);

		isInit = true;
		// Runs after isInit is set, so the guard in SetProgress lets the bar shrink to no progress.
		SetProgress(0);
	}

	public virtual void SetSelected( bool setIsSelected ) {
		if( !isInit ) return;

		var selectedLayerColor = new Color();
		var plainLayerColor = new Color();

		if( setIsSelected ) {
			selectedLayerColor = Color.white;
			plainLayerColor = Color.clear;
			isSelected = true;
			goldPulse.SetActive(true);
		}
		else {
			plainLayerColor = Color.white;
			selectedLayerColor = Color.clear;
			isSelected = false;
			goldPulse.SetActive(false);
		}


		bkgSel.SetColor(selectedLayerColor);
		iconSel.SetColor(selectedLayerColor);
		icon.SetColor(plainLayerColor);
	}
	
	public virtual bool GetSelected() {
		return isSelected;
	}

	public virtual void SetProgress(int currentProgress, int maximumProgress) {
		// Float operands avoid integer division. For example, 3 of 4 gives 0.75, so the bar
		// becomes three quarters of progWidth.
		var newValue = (currentProgress * 1.0f)/(maximumProgress * 1.0f);
		SetProgress(newValue);
	}

	public virtual void SetProgress(float newValue) {
		if(!isInit) return;
			// Ratios above 1 or below 0 are clamped, so the bar never exceeds full width or goes
			// negative.
			newValue = Mathf.Clamp(newValue, 0f, 1f);
		progressBar.SetSize(newValue * progWidth, progressBar.height);
	}

	public virtual void Main() {}
}
