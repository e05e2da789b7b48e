// The range's prefabs, which the unwritten assets hold: the target sets of the events (RangePrefabs/Targets/...), the targets (RangeTargets/...) and the countdown panels (UI-Prefabs/RangeCountDown-*).
using UnityEngine;

public static class RangeTargets
{
	public static void Supply()
	{
	}
}
