/// <summary>
/// Game logic states run by GameLogicMgr. ready is 0, the start state of a play scene.
/// </summary>
public enum eGAME_LOGIC
{
	ready = 0,
	play,
	wave,
	result,
	evnet_change,
	room,
	room_ready,
}
