/*
 * Holds the entity still for one second, then starts the curved return path from SetComeBack and
 * hands over to run once the mover stops.
 */
using UnityEngine;

/// <summary>
/// 씨앗을 원래되 있던 위치로 복귀시키는 상태.
/// </summary>
public class SeedState_ComeBack : FsmState<RoomEntity.eFSM_STATE> {
	public SeedState_ComeBack(RoomEntity _entity) : base(RoomEntity.eFSM_STATE.come_back)  {
		m_roomEntity = _entity;
	}

	private RoomEntity m_roomEntity = null;
	private float m_time = 0f;
	private bool m_isMove = false;

	public override void Enter ()
	{
		m_time 		= 0;
		m_isMove 	= false;
	}

	public override void Update ()
	{
		if (m_isMove) {
			if (m_roomEntity.mover.isStop) {
				m_roomEntity.fsmClass.SetState( RoomEntity.eFSM_STATE.run );
			}
		} else {
			// 복귀
			m_time += Time.deltaTime;
			if( m_time < 1f ) {
				return;
			}
			// Set before the path starts, so SetComeBack runs only once per entry.
			m_isMove 	= true;
			m_roomEntity.SetComeBack ();
		}
	}

	public override void End ()
	{
		
	}
}
