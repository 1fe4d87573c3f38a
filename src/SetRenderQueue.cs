using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {

	// A negative value means leave it as default. Otherwise it will override the queue used by the shader
	[SerializeField] protected int[] m_queues = new int[] {
		3000
	};
	
	protected void Awake() {
		// Reading renderer.materials gives this object its own material instances, so the queue
		// change does not reach other objects sharing the material.
		Material[] materials = renderer.materials;
		// Only indices present in both arrays are set; extra materials or extra queue entries are
		// ignored.
		for (int i = 0; i < materials.Length && i < m_queues.Length; ++i) {
			materials[i].renderQueue = m_queues[i];
		}
	}
}
