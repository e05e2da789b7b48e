// Stand-in for UnityEngine.Rigidbody (the engine is not part of this project): state only, no
// physics step.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
	}
}
