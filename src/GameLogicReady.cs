/*
 * Ready state entered before a wave. It snaps the camera to the start zoom, opens the stage for
 * the current wave index and resets the wave data. It then shows the ready dialog and increments
 * the stage wave counter.
 */
using UnityEngine;

public class GameLogicReady : FsmState<eGAME_LOGIC> 
{
	public GameLogicReady()
		:base( eGAME_LOGIC.ready )
	{}

	public override void Enter()
	{
		MonoSingletonBase<GameLogicMgr>.instance.SetCameraZoom(MonoSingletonBase<GameLogicMgr>.instance.zoom_start);
		MonoSingletonBase<StageMgr>.instance.OpenWave( MonoSingletonBase<GameLogicMgr>.instance.getWaveIdx );
		MonoSingletonBase<GameLogicMgr>.instance.ResetWaveData();
		UIPlayDlg.instance.readyDlg.Open();
		GameBaseMgr.Instance.stageWaveIndex ++;
	}

	public override void Update()
	{
		base.Update();
	}

	public override void End()
	{
		base.End();
	}
}
