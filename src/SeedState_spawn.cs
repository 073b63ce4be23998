/*
 * Raises the entity from a negative local height toward zero, at the speed set on RoomStageMgr,
 * then switches to idle.
 */
using UnityEngine;

/// <summary>
/// 씨앗이 방안에 생성되면서 움직이는 연출을 하는곳.
/// </summary>
public class SeedState_spawn : FsmState<RoomEntity.eFSM_STATE> {
	public SeedState_spawn(RoomEntity _entity) : base(RoomEntity.eFSM_STATE.spawn)  {
		m_roomEntity = _entity;
	}

	private RoomEntity m_roomEntity = null;
	private TargetValue m_moveTarget = new TargetValue();

	public override void Enter ()
	{
		Vector3 v = m_roomEntity.transform.localPosition;
		m_moveTarget.SetValue( v.y );
		m_moveTarget.SetTarget( 0f );
		m_moveTarget.SetSpeed( MonoSingletonBase<RoomStageMgr>.instance.spawn_moveup_speed );
		m_roomEntity.transform.localPosition = v;
	}

	public override void Update ()
	{
		m_moveTarget.Update ();
		Vector3 v = m_roomEntity.transform.localPosition;
		// The height is updated only while it is below zero, so an entity that enters at or above
		// zero switches to idle on its first update.
		if (v.y < 0 ) {
			v.y = m_moveTarget.getValue;
			m_roomEntity.transform.localPosition = v;
		} else {
			// 다음 state로.
			m_roomEntity.fsmClass.SetState( RoomEntity.eFSM_STATE.idle );
		}
	}

	public override void End ()
	{

	}
}
