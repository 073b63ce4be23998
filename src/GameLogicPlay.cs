/*
 * Main play state. Each frame, unless paused, it runs input and advances the play timer against
 * maxPlayTime while driving the timer bar. When time runs out it ends the round as a failure in
 * the result state. It also fires the scheduled traps held in the selected data list. Each trap
 * entry fires at maxPlayTime × appear_percent, and a countdown for its trap family is shown
 * shortly before. The wave success check runs on every unpaused frame that does not time out,
 * including maps without the timer and tutorial maps.
 */
using UnityEngine;

public class GameLogicPlay : FsmState<eGAME_LOGIC> 
{
	public GameLogicPlay()
		:base( eGAME_LOGIC.play )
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
		if( GameBaseMgr.Instance.getMapRecord.useTime == true )
		{
			if( GameBaseMgr.Instance.getMapRecord.type_kind != eMAP_KIND.tutorial )
			{
				MonoSingletonBase<GameLogicMgr>.instance.playTime += Time.deltaTime;
				float _max = MonoSingletonBase<GameLogicMgr>.instance.maxPlayTime;
				// The bar shows the fraction of time left: with max 60 and playTime 15, SetTime
				// gets 1 - 15/60 = 0.75.
				UIPlayDlg.instance.playTimer.SetTime( 1f - ( MonoSingletonBase<GameLogicMgr>.instance.playTime  / _max ) );
				// A time-out marks the round failed and switches to the result state. Returning
				// here skips the trap updates and the wave success check for this frame.
				if( MonoSingletonBase<GameLogicMgr>.instance.playTime >= _max )
				{
					MonoSingletonBase<GameLogicMgr>.instance.isSuccess = false;
					MonoSingletonBase<GameLogicMgr>.instance.getLogicMgr.SetState( eGAME_LOGIC.result );
					return;
				}
				
				Update_list();
				
				// The warning appears once fewer than 9 seconds remain. It hides again if the time
				// left goes back above 9.
				if( UIPlayDlg.instance.timeOverWarning.gameObject.activeSelf == false )
				{
					if( _max - MonoSingletonBase<GameLogicMgr>.instance.playTime < 9f )
					{
						UIPlayDlg.instance.OpenTimeOver();
					}
				}else
				{
					if( _max - MonoSingletonBase<GameLogicMgr>.instance.playTime > 9f )
					{
						UIPlayDlg.instance.CloseTimeOverWaring();
					}
				}
			}
		}
		GameBaseMgr.Instance.CheckSuccessWave();
	}
	/// <summary>
	/// Reports whether the action of the kind's trap family (light, poison or ice) is running; any
	/// other kind gives false.
	/// </summary>
	public bool IsCheckPlayTrap( SelectDataRecord.eKIND _kind )
	{
		switch( _kind )
		{		
		case SelectDataRecord.eKIND.light_1:
		case SelectDataRecord.eKIND.light_2:
		case SelectDataRecord.eKIND.light_3:		return UIPlayDlg.instance.IsLightAction();	
		case SelectDataRecord.eKIND.poison_1:
		case SelectDataRecord.eKIND.poison_2:
		case SelectDataRecord.eKIND.poison_3:		return UIPlayDlg.instance.IsPoisonAction(); 
		case SelectDataRecord.eKIND.ice_1:
		case SelectDataRecord.eKIND.ice_2:
		case SelectDataRecord.eKIND.ice_3:			return UIPlayDlg.instance.IsIceAction();	
		}
		return false;
	}
	/// <summary>
	/// Maps a trap kind to the countdown widget of its family. Kinds outside the three families get
	/// null, which Update_list skips.
	/// </summary>
	private UIReadyCount GetReadyCount( SelectDataRecord.eKIND _kind )
	{
		switch( _kind )
		{
		case SelectDataRecord.eKIND.light_1:
		case SelectDataRecord.eKIND.light_2:
		case SelectDataRecord.eKIND.light_3:		return UIPlayDlg.instance.readyCount_light;		
		case SelectDataRecord.eKIND.poison_1:
		case SelectDataRecord.eKIND.poison_2:
		case SelectDataRecord.eKIND.poison_3:		return UIPlayDlg.instance.readyCount_poison;		
		case SelectDataRecord.eKIND.ice_1:
		case SelectDataRecord.eKIND.ice_2:
		case SelectDataRecord.eKIND.ice_3:			return UIPlayDlg.instance.readyCount_ice;		
		}
		return null;
	}

	public void Update_list()
	{
		MonoSingletonBase<GameLogicMgr>.instance.UpdateSuccStar();
		
		// The index advances only when an entry stays, because RemoveAt shifts the next entry into
		// slot i.
		for( int i = 0; i < MonoSingletonBase<GameLogicMgr>.instance.curSelectDataList.Count; )
		{
			SelectDataRecord _data = MonoSingletonBase<GameLogicMgr>.instance.curSelectDataList[i];

			// The fire time is a share of the round: appear_percent 0.5 with maxPlayTime 60 fires
			// at 30 seconds.
			float _fPlayTime = MonoSingletonBase<GameLogicMgr>.instance.maxPlayTime * _data.appear_percent;
			UIReadyCount _count = GetReadyCount(_data.kind);
			if( null != _count )
			{
				if( false              == _count.isOpen )
				{
					float _time = ( _fPlayTime - MonoSingletonBase<GameLogicMgr>.instance.playTime );
					// The countdown opens only while 1.5 < time left <= 4 and shows the truncated
					// seconds, so 3.7 left shows 3.
					if( 1.5f < _time && _time <= 4f )
						_count.Open(((int)_time));
				}else
				{
					float _time = ( _fPlayTime - MonoSingletonBase<GameLogicMgr>.instance.playTime );
					// An open countdown closes again if more than 4 seconds remain.
					if( 4 < _time )
						_count.Close();
				}
			}
			if( MonoSingletonBase<GameLogicMgr>.instance.playTime >= _fPlayTime )
			{
				// The level suffix 1 to 3 selects action index 0 to 2 within its trap family.
				switch( _data.kind )
				{				
				case SelectDataRecord.eKIND.light_1:		UIPlayDlg.instance.OpenLightAction(0);		break;
				case SelectDataRecord.eKIND.light_2:		UIPlayDlg.instance.OpenLightAction(1);		break;
				case SelectDataRecord.eKIND.light_3:		UIPlayDlg.instance.OpenLightAction(2);		break;

				case SelectDataRecord.eKIND.poison_1:		UIPlayDlg.instance.OpenPoisonAction(0);	break;
				case SelectDataRecord.eKIND.poison_2:		UIPlayDlg.instance.OpenPoisonAction(1);	break;
				case SelectDataRecord.eKIND.poison_3:		UIPlayDlg.instance.OpenPoisonAction(2);	break;

				case SelectDataRecord.eKIND.ice_1:			UIPlayDlg.instance.OpenIceAction(0);		break;
				case SelectDataRecord.eKIND.ice_2:			UIPlayDlg.instance.OpenIceAction(1);		break;
				case SelectDataRecord.eKIND.ice_3:			UIPlayDlg.instance.OpenIceAction(2);		break;
				}
				// A fired entry destroys its icon object and leaves the list, so each entry fires
				// once.
				Object.Destroy( _data.icon );
				MonoSingletonBase<GameLogicMgr>.instance.curSelectDataList.RemoveAt(i);				
			}else
			{
				i++;
			}
		}
	}

	public override void End()
	{
		base.End();
	}
}
