using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Hold button: pressedActionEvent runs every frame while the button is held (SetPress(true)
/// until SetPress(false) or the mouse button is released).
/// </summary>
public class UIButton : MonoBehaviour
{
	public UnityAction pressedActionEvent;

	bool m_isPress = false;

	public void SetPress(bool _isPress)
	{
		m_isPress = _isPress;
	}

	void Update()
	{
		if (false == m_isPress)
			return;

		if (false == Input.GetMouseButton(0))
		{
			m_isPress = false;
			return;
		}

		if (null != pressedActionEvent)
			pressedActionEvent();
	}
}
