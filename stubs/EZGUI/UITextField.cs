// Stand-in for EZGUI's UITextField (the UI library is not part of this project): setting the text
// stands for the user typing it: the validation delegate may change it, then the value-changed
// delegates run if it changed.
public class UITextField : AutoSpriteControlBase
{
	public delegate string ValidationDelegate(UITextField field, string text, ref int insertion);

	[System.NonSerialized] protected ValidationDelegate validationDelegate;

	public void SetValidationDelegate(ValidationDelegate del) { validationDelegate = del; }

	public override string Text
	{
		get { return base.Text; }
		set
		{
			string old = base.Text;
			string typed = value ?? "";
			int insertion = typed.Length;
			if (validationDelegate != null) typed = validationDelegate(this, typed, ref insertion);
			base.Text = typed;
			if (base.Text != old && changeDelegate != null) changeDelegate(this);
		}
	}
}
