// Stand-in for EZGUI's UIStateToggleBtn (the UI library is not part of this project): a tappable
// toggle button.
public class UIStateToggleBtn : AutoSpriteControlBase
{
}
