// Stand-in for UnityEngine.Collider and its shapes (the engine is not part of this project):
// enabled state and the box and sphere shapes that Physics.Raycast tests. A CharacterController
// is a plain collider here (nothing calls its members), which rays do not hit.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
	}
}
