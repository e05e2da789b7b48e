// Stand-in for UnityEngine.Light (the engine is not part of this project): state only.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public float range = 10f;
	}
}
