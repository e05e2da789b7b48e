// Stand-in for EZGUI's POINTER_INFO (the UI library is not part of this project): the pointer
// passed to a drag-position updater; the game reads none of its fields.
public struct POINTER_INFO
{
}
