/// <summary>
/// Input states of InputActionMgr.
/// </summary>
public enum eINPUT_ACTION
{
	IDLE = 0,
	ACTION,
	DRAG,
	MOVE,
}
