// Stand-in for uTools' uTweenScale: tweens the object's localScale from -> to over duration.
using UnityEngine;

namespace uTools
{
	public class uTweenScale : MonoBehaviour
	{
		public Vector3 from = Vector3.one;
		public Vector3 to = Vector3.one;
		public float duration = 1f;

		float m_time;

		// Back to the start and played again.
		public void ResetPosition()
		{
			m_time = 0f;
			transform.localScale = from;
			enabled = true;
		}

		// Stops itself once the end scale is reached.
		void Update()
		{
			m_time += Time.deltaTime;
			float t = duration > 0f ? Mathf.Clamp01(m_time / duration) : 1f;
			transform.localScale = Vector3.Lerp(from, to, t);
			if (t >= 1f)
				enabled = false;
		}
	}
}
