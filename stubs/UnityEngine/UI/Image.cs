// Stand-in for Unity's UI Image (the engine is not available here).
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;

		float m_fillAmount = 1f;

		// The filled part, 0..1.
		public float fillAmount
		{
			get { return m_fillAmount; }
			set { m_fillAmount = Mathf.Clamp01(value); }
		}
	}
}
