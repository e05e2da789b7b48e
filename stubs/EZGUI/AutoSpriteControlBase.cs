// Stand-in for EZGUI's AutoSpriteControlBase (the UI library is not part of this project): a
// control that, when tapped while enabled and shown, runs its value-changed delegates and invokes
// its method-to-invoke on the script set for it.
using UnityEngine;

public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public float delay;
	protected bool controlEnabled = true;
	protected EZValueChangedDelegate changeDelegate;

	public virtual bool controlIsEnabled { get { return controlEnabled; } set { controlEnabled = value; } }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }
	public void RemoveValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate -= del; }

	// What a tap on the control does; the host's "tap" command calls it.
	public virtual void Tap()
	{
		if (!controlEnabled || hidden || !gameObject.activeInHierarchy) return;
		if (changeDelegate != null) changeDelegate(this);
		if (scriptWithMethodToInvoke != null && methodToInvoke != "") scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
	}
}
