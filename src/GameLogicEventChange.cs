/*
 * Game logic state for moving to the next event stage. Entering closes the curtain, the time-over
 * warning and traps. Each update then waits for the curtain animation to stop before starting the
 * next event stage.
 */
using UnityEngine;

public class GameLogicEventChange : FsmState<eGAME_LOGIC> 
{
	public GameLogicEventChange()
		:base( eGAME_LOGIC.evnet_change )
	{}

	//==============================================================================================
	public override void Enter()
	{
		UIPlayDlg.instance.CloseCurtain();
		UIPlayDlg.instance.CloseTimeOverWaring();
		UIPlayDlg.instance.StopTrap();
	}
	public override void Update()
	{
		base.Update();
		
		if( UIPlayDlg.instance.IsCurtainAniStop() == true )
		{
			GameBaseMgr.Instance.NextEventStageStart();
		}
	}
	
	public override void End()
	{
		base.End();
	}
}
