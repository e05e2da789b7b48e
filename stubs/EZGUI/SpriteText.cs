// Stand-in for EZGUI's SpriteText (the UI library is not part of this project): the text, its
// colour and hidden state; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	protected string text = "";
	protected Color color = Color.white;
	protected bool hidden;

	public virtual string Text { get { return text; } set { text = value ?? ""; } }
	public Color Color { get { return color; } set { color = value; } }
	public void SetColor(Color c) { color = c; }
	public virtual void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
}
