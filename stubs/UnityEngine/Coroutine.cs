// Stand-in for Unity's coroutine types and their scheduler (the engine is not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A coroutine that yields one of these waits while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal bool m_done;
		internal int m_lastFrame = -1;
		// What the routine yielded last: null, WaitForEndOfFrame, a CustomYieldInstruction, a Coroutine, an AsyncOperation.
		internal object m_wait;
	}

	internal static class Scheduler
	{
		internal static List<Coroutine> s_running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
			s_running.Add(co);
			Step(co);
			return co;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_running.ToArray())
				if ((object)co.m_owner == owner) Finish(co);
		}
		internal static void Clear() { s_running.Clear(); }
		static void Finish(Coroutine co) { co.m_done = true; s_running.Remove(co); }

		// Runs the routine to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			co.m_lastFrame = Time.frameCount;
			bool more;
			try { more = co.m_routine.MoveNext(); }
			catch (System.Exception e) { Debug.LogException(e); more = false; }
			if (!more) { Finish(co); return; }
			object y = co.m_routine.Current;
			co.m_wait = y;
			if (y is IEnumerator nested && !(y is CustomYieldInstruction))
				co.m_wait = Start(co.m_owner, nested);
		}

		static bool Ready(Coroutine co)
		{
			object w = co.m_wait;
			if (w is WaitForEndOfFrame) return false;
			if (w is CustomYieldInstruction c) return !c.keepWaiting;
			if (w is Coroutine inner) return inner.m_done;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static bool Alive(Coroutine co)
		{
			MonoBehaviour o = co.m_owner;
			return !ReferenceEquals(o, null) && !o.m_destroyed && o.m_gameObject != null && o.m_gameObject.activeInHierarchy;
		}

		// Once per frame after Update: resumes every routine whose wait is over. Newest first, so a
		// routine waiting for a nested one resumes in the frame the nested one ends.
		internal static void StepAll(bool endOfFrame)
		{
			Coroutine[] all = s_running.ToArray();
			for (int i = all.Length - 1; i >= 0; i--)
			{
				Coroutine co = all[i];
				if (co.m_done) continue;
				if (!Alive(co)) { Finish(co); continue; }
				if (endOfFrame)
				{
					if (co.m_wait is WaitForEndOfFrame) Step(co);
				}
				else if (co.m_lastFrame < Time.frameCount && Ready(co)) Step(co);
			}
		}
	}
}
