/// <summary>
/// States of StageEntityFsmMgr (a stage creature standing or walking).
/// </summary>
public enum eSTAGE_ENTITY_STATE
{
	idle = 0,
	move,
}
