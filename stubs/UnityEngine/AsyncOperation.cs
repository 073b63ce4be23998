// Stand-in for Unity's AsyncOperation (the engine is not available here); a coroutine yielding it waits until isDone.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
