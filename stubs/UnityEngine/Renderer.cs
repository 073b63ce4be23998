// Stand-in for Unity's renderers and particle systems (the engine is not available here): nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_material;
		// Unity gives each renderer its own copy on first access; a renderer without one gets a plain material.
		public Material material
		{
			get { if (m_material == null) m_material = new Material(Shader.Find("Standard")); return m_material; }
			set { m_material = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
	}
}
