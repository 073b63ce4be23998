/*
 * Between-wave state. On entry it hides the time-over warning, stops the danger sound, closes all
 * three trap actions and increments the stage wave counter. It then waits for the current stage's
 * end animation before opening the next wave and showing the ready dialog.
 */
using UnityEngine;

public class GameLogicWave : FsmState<eGAME_LOGIC> 
{
	private bool m_isAction = false;

	public GameLogicWave()
		:base( eGAME_LOGIC.wave )
	{}

	public override void Enter()
	{
		m_isAction = false;
		if( null != UIPlayDlg.instance.timeOverWarning )
			UIPlayDlg.instance.timeOverWarning.gameObject.SetActive( false );

		UIPlayDlg.instance.StopDangerSound();
		UIPlayDlg.instance.CloseIceAction();
		UIPlayDlg.instance.CloseLightAction();
		UIPlayDlg.instance.ClosePoisonAction();
		GameBaseMgr.Instance.stageWaveIndex ++;
	}

	public override void Update()
	{
		base.Update();
		// m_isAction makes the wave advance happen once per entry; without it the wave index would
		// grow on every frame after the end animation.
		if( m_isAction == true )
			return;
		if( MonoSingletonBase<StageMgr>.instance.currentStage.IsEndAni() == true )
		{
			MonoSingletonBase<GameLogicMgr>.instance.SetCameraZoom(MonoSingletonBase<GameLogicMgr>.instance.zoom_start);
			// The next wave is the current index plus one. OpenWave logs and keeps the current
			// stage if that index is past the wave list.
			MonoSingletonBase<GameLogicMgr>.instance.SetWaveIdx( MonoSingletonBase<GameLogicMgr>.instance.getWaveIdx + 1 );
			MonoSingletonBase<StageMgr>.instance.OpenWave( MonoSingletonBase<GameLogicMgr>.instance.getWaveIdx );
			MonoSingletonBase<GameLogicMgr>.instance.ResetWaveData();
			UIPlayDlg.instance.readyDlg.Open();
			m_isAction = true;
		}
	}

	public override void End()
	{
		base.End();
	}
}
