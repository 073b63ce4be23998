/*
 * Room state that, while the game is not paused, only forwards each frame to the input action
 * manager.
 */
using UnityEngine;

public class GameLogicRoom : FsmState<eGAME_LOGIC> 
{
	public GameLogicRoom()
		:base( eGAME_LOGIC.room )
	{}

	//==============================================================================================
	public override void Enter()
	{}
	public override void Update()
	{
		base.Update();
		
		LogicUpdate();
	}
	
	public void LogicUpdate()
	{
		if( MonoSingletonBase<GameLogicMgr>.instance.isPause == true )
			return;
		
		InputActionMgr.instance.Update();
	}

	public override void End()
	{
		base.End();
	}
}
