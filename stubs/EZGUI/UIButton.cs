// Stand-in for EZGUI's UIButton (the UI library is not part of this project): a tappable sprite.
public class UIButton : AutoSpriteControlBase
{
}
