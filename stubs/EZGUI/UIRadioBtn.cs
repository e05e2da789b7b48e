// Stand-in for EZGUI's UIRadioBtn (the UI library is not part of this project): a tappable radio
// button.
public class UIRadioBtn : AutoSpriteControlBase
{
}
