// Stand-in for EZGUI's UIListItem (the UI library is not part of this project): an item of a
// scroll list.
public class UIListItem : AutoSpriteControlBase
{
}
