// Stand-in for EZGUI's POINTER_INFO (the UI library is not part of this project): the pointer
// passed to a drag-position updater; the game reads its ray (for the UI camera, from the pointer's
// place on the screen).
using UnityEngine;

public struct POINTER_INFO
{
	public Ray ray;
}
