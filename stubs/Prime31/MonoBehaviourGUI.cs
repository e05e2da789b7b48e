// Stand-in for Prime31's MonoBehaviourGUI (the plugin is not part of this project): the base of
// its demo screens, a plain MonoBehaviour here.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
