/*
 * Result state. On entry it resets its timer and, if the round failed, shows the time-over ending.
 * After two seconds it opens the result dialog that matches the map kind.
 */
using UnityEngine;

public class GameLogicResult : FsmState<eGAME_LOGIC> 
{
	private bool m_isResult = false;
	private float m_time = 0f;

	public GameLogicResult()
		:base( eGAME_LOGIC.result )
	{}

	public override void Enter()
	{
		m_isResult = false;
		m_time = 0f;
		if( false == MonoSingletonBase<GameLogicMgr>.instance.isSuccess )
		{
			UIPlayDlg.instance.OpenTimeOverEnd();
		}
	}

	public override void Update()
	{
		base.Update();
		if( m_isResult == true )
			return;
		m_time += Time.deltaTime;
		// m_isResult latches after the first open so the dialog is not reopened every frame; Enter
		// clears it for the next result.
		if( m_time > 2f )
		{
			m_isResult = true;
			// Normal and tutorial stages use the normal result dialog; other kinds besides event stage
			// open none.
			if( GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.normal || 
			    GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.tutorial )
			{
				UIPlayDlg.instance.resultDlg.Open();
			}else 
			if( GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.event_stage )
			{
				UIPlayDlg.instance.eventResultDlg.Open();
			}
		}
	}

	public override void End()
	{
		base.End();
	}
}
