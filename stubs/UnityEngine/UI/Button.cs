// Stand-in for Unity's UI Button (the engine is not available here). The host presses it with onClick.Invoke().
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent m_onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_onClick; } }

		// A presser (the host) checks this before pressing.
		public bool interactable = true;

		// Like Unity, listeners added at run time are not copied by Instantiate.
		internal override void EngineCopied(Component original)
		{
			base.EngineCopied(original);
			m_onClick = new ButtonClickedEvent();
		}
	}
}
