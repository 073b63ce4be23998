// Stand-in for Unity's UI Text (the engine is not available here): holds what the label shows.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		// Unity's default label colour.
		public Color color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
	}
}
