// Stand-in for Unity's MonoBehaviour (the engine is not available here).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (m_gameObject == null || !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Scheduler.Start(this, routine);
		}


		internal override void EngineEnable() { EngineHost.Send(this, "OnEnable", null); }
		internal override void EngineDisable() { EngineHost.Send(this, "OnDisable", null); }
		internal override void EngineCopied(Component original) { m_started = false; }
	}
}
