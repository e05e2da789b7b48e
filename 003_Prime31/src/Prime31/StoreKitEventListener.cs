/*
 * Declares an empty MonoBehaviour component in the Prime31 namespace.
 */
using UnityEngine;

namespace Prime31
{
	public class StoreKitEventListener : MonoBehaviour
	{

	}
}
