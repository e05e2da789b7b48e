// Stand-in for EZGUI's UISlider (the UI library is not part of this project): a value from 0 to 1;
// a change of the value runs the value-changed delegates, as a drag of the knob does.
using UnityEngine;

public class UISlider : AutoSpriteControlBase
{
	protected float sliderValue;

	public float Value
	{
		get { return sliderValue; }
		set
		{
			float old = sliderValue;
			sliderValue = Mathf.Clamp01(value);
			if (sliderValue != old && changeDelegate != null) changeDelegate(this);
		}
	}
}
