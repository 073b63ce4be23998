// Stand-in for Unity's UI Toggle (the engine is not available here).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Toggle : MonoBehaviour
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();

		bool m_isOn = true;

		// Setting a different value fires onValueChanged with it.
		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				if (m_isOn == value)
					return;
				m_isOn = value;
				onValueChanged.Invoke(value);
			}
		}

		// Like Unity, listeners added at run time are not copied by Instantiate.
		internal override void EngineCopied(Component original)
		{
			base.EngineCopied(original);
			onValueChanged = new ToggleEvent();
		}
	}
}
