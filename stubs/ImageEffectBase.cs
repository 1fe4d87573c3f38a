// Stand-in for the image effects' base class that the engine's standard assets hand in: a shader
// and the material made from it, written from what ColorCorrectionEffect and EdgeDetectEffect use.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	private Material m_Material;

	protected Material material
	{
		get
		{
			if(m_Material == null)
				m_Material = new Material(shader);
			return m_Material;
		}
	}
}
