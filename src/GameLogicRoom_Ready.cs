/*
 * Room intro state. On entry it snaps the camera to the start zoom and sets the play zoom as the
 * target. It switches to the room state once the room dialog's curtain animation has stopped.
 */
using UnityEngine;

public class GameLogicRoom_Ready : FsmState<eGAME_LOGIC> 
{
	public GameLogicRoom_Ready()
		:base( eGAME_LOGIC.room_ready )
	{}

	public override void Enter()
	{
		MonoSingletonBase<GameLogicMgr>.instance.SetCameraZoom(MonoSingletonBase<GameLogicMgr>.instance.zoom_start);
		MonoSingletonBase<GameLogicMgr>.instance.SetCameraTargetZoom(MonoSingletonBase<GameLogicMgr>.instance.zoom_play);
	}
	
	public override void Update()
	{
		base.Update();

		if( MonoSingletonBase<UIRoomDlg>.instance.IsCurtainAniStop() == true )
		{
			MonoSingletonBase<GameLogicMgr>.instance.getLogicMgr.SetState( eGAME_LOGIC.room );
		}
	}

	public override void End()
	{
		base.End();
	}
}
