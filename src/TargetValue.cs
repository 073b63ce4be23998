using UnityEngine;

/// <summary>
/// A float that moves toward its target by speed * Time.deltaTime on each Update and stops on it.
/// </summary>
public class TargetValue
{
	float m_value = 0f;
	float m_target = 0f;
	float m_speed = 1f;

	public void SetTarget(float _target)
	{
		m_target = _target;
	}

	public void SetValue(float _value)
	{
		m_value = _value;
	}

	public void SetSpeed(float _speed)
	{
		m_speed = _speed;
	}

	public void Update()
	{
		if (m_value == m_target)
			return;

		float step = m_speed * Time.deltaTime;
		if (Mathf.Abs(m_target - m_value) <= step)
			m_value = m_target;
		else if (m_target > m_value)
			m_value += step;
		else
			m_value -= step;
	}

	public float getTarget { get { return m_target; } }

	public float getValue { get { return m_value; } }

	public bool isMoveing { get { return m_value != m_target; } }
}
