// Stand-in for EZGUI's SpriteText (the UI library is not part of this project): the text, its
// colour, character size and hidden state; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	protected float characterSize = 1f;
	protected bool hidden;

	public virtual string Text { get { return text; } set { text = value ?? ""; } }
	public Color Color { get { return color; } set { color = value; } }
	public void SetColor(Color c) { color = c; }
	public void SetCharacterSize(float size) { characterSize = size; }
	public virtual void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
}
