// Stand-in for EZGUI's UIButton (the UI library is not part of this project): a tappable sprite
// with its extra sprite layers.
public class UIButton : AutoSpriteControlBase
{
	public SpriteRoot[] layers = new SpriteRoot[0];
}
