/*
 * Declares a Prime31 class deriving from MonoBehaviourGUI, adding no members.
 */
using UnityEngine;

namespace Prime31
{
	public class StoreKitGUIManager : MonoBehaviourGUI
	{
	
	}
}
