// Stand-in for EZGUI's AutoSpriteControlBase (the UI library is not part of this project): a
// control that, when tapped while enabled and shown, runs its value-changed delegates and invokes
// its method-to-invoke on the script set for it. Its label is the SpriteText on its child
// "control_text", made when a text is first set, as EZGUI does.
using UnityEngine;

public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public float delay;
	public bool isDraggable;
	public SpriteText spriteText;
	protected bool controlEnabled = true;
	[System.NonSerialized] protected EZValueChangedDelegate changeDelegate;
	[System.NonSerialized] protected EZDragDropHelper.UpdateDragPositionDelegate dragPosUpdater;
	[System.NonSerialized] protected object data;

	public virtual bool controlIsEnabled { get { return controlEnabled; } set { controlEnabled = value; } }
	public object Data { get { return data; } set { data = value; } }
	public void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }
	public void SetDragPosUpdater(EZDragDropHelper.UpdateDragPositionDelegate del) { dragPosUpdater = del; }

	public virtual string Text
	{
		get { return spriteText == null ? "" : spriteText.Text; }
		set
		{
			if (spriteText == null)
			{
				GameObject label = transform.Find("control_text").gameObject;
				spriteText = label.GetComponent<SpriteText>() ?? label.AddComponent<SpriteText>();
			}
			spriteText.Text = value;
		}
	}

	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null) spriteText.Hide(tf);
	}

	// What a tap on the control does; the host's "tap" command calls it. The tap is a pointer on
	// the UI for the rest of this frame (UIManager.DidAnyPointerHitUI).
	public virtual void Tap()
	{
		if (!gameObject.activeInHierarchy) return;
		UIManager.pointerHitFrame = Time.frameCount;
		if (!controlEnabled || hidden) return;
		if (changeDelegate != null) changeDelegate(this);
		if (scriptWithMethodToInvoke != null && methodToInvoke != "") scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
	}
}
