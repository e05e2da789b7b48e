// The range's prefabs, which the unwritten assets hold: the range scenes of the packs (RangePrefabs/<pack>/Prefab_<range>), the range guns (Guns/<pack>/RangeControl_<name>) and their fire pad.
using UnityEngine;

public static class RangeScene
{
	public static void Supply()
	{
	}
}
