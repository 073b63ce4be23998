/// <summary>
/// One state of an FsmClass, keyed by its state value. Enter runs when the machine switches to it,
/// Update on each machine update while current, End when the machine leaves it.
/// </summary>
public class FsmState<T>
{
	protected T m_stateType;

	public FsmState(T _stateType)
	{
		m_stateType = _stateType;
	}

	public T getStateType
	{
		get { return m_stateType; }
	}

	public virtual void Enter()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void End()
	{
	}
}
