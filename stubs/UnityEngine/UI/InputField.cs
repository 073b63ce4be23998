// Stand-in for Unity's UI InputField (the engine is not available here): the text the player typed (set by the host).
namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}
