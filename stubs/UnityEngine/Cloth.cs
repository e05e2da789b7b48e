// Stand-in for UnityEngine.Cloth (the engine is not part of this project): state only, no cloth
// is simulated. The vertices and normals are those of the unwritten mesh: a blank cloth has none.
namespace UnityEngine
{
	public class Cloth : Component
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector3 externalAcceleration;
	}
}
