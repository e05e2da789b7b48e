// Stand-in for EZGUI's UIProgressBar (the UI library is not part of this project): a progress bar
// control.
public class UIProgressBar : AutoSpriteControlBase
{
}
