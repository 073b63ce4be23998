using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State machine over FsmState&lt;T&gt;: states are registered by their value, SetState ends the
/// current state and enters the new one, Update runs the current state.
/// </summary>
public class FsmClass<T>
{
	Dictionary<T, FsmState<T>> m_stateList = new Dictionary<T, FsmState<T>>();
	FsmState<T> m_curState = null;

	public void AddFsm(FsmState<T> _state)
	{
		m_stateList[_state.getStateType] = _state;
	}

	public void SetState(T _type)
	{
		FsmState<T> next;
		if (false == m_stateList.TryGetValue(_type, out next))
		{
			Debug.LogError("FsmClass::SetState()[no state " + _type + "]");
			return;
		}

		if (null != m_curState)
			m_curState.End();

		m_curState = next;
		m_curState.Enter();
	}

	public virtual void Update()
	{
		if (null != m_curState)
			m_curState.Update();
	}

	/// <summary>
	/// The current state's value; default(T) before the first SetState.
	/// </summary>
	public T getCurStateType
	{
		get { return null == m_curState ? default(T) : m_curState.getStateType; }
	}
}
