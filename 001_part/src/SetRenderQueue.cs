using UnityEngine;

/// <summary>
/// Sets the object with this script's renderer to have custom render queue
/// </summary>
[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	
	[SerializeField]
	protected int[] m_queues = new int[]{3000};

	protected void Awake() {
		// Reading renderer.materials gives this renderer its own material instances, so shared
		// assets keep their queue.
		Material[] mats = renderer.materials;
		// Materials beyond the queue list keep their queue, and unused queue entries are ignored.
		for (int i = 0; i < mats.Length && i < m_queues.Length; i++) {
			mats[i].renderQueue = m_queues[i];
		}
	}
}
