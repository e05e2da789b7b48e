// Stand-in for EZGUI's SpriteRoot (the UI library is not part of this project): a sprite's colour,
// size and hidden state; nothing is drawn.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public float width, height;
	protected Color color = Color.white;
	protected bool hidden;

	public virtual Color Color { get { return color; } set { color = value; } }
	public virtual void SetColor(Color c) { Color = c; }
	public virtual void SetSize(float w, float h) { width = w; height = h; }
	public virtual void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
}
