// Stand-in for UnityEngine.Animation (the engine is not part of this project): named clips with
// their playing state; no curves are sampled.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}

	public class AnimationClip : Object
	{
		public float length;
		internal void SampleAt(GameObject go, float time) { }
	}
}
