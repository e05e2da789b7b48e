// Stand-in for UnityEngine.ParticleSystem and ParticleEmitter (the engine is not part of this
// project): playing state only, no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren)
		{
			Play();
			if (withChildren) foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true)) child.isPlaying = true;
		}
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
