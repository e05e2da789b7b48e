/*
 * Names three hardware groups, numbered 0 to 2 in declaration order.
 */
using UnityEngine;

[System.Serializable]

public enum TargetHardware {
	Gen3and4 = 0,
	iPad2and4S = 1,
	iPhone5 = 2
}
