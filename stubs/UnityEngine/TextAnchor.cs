// Stand-in for Unity's TextAnchor enum (the engine is not available here).
namespace UnityEngine
{
	public enum TextAnchor { LowerCenter }
}
