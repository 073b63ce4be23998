/*
 * Removes any grow flash effect on entry, then darkens the entity's materials each frame through
 * Update_blackseed, and returns to idle once every colour has reached black.
 */
using UnityEngine;

/// <summary>
/// 흑씨앗 스테이트.
/// </summary>
public class SeedState_black : FsmState<RoomEntity.eFSM_STATE> {
	public SeedState_black(RoomEntity _entity) : base(RoomEntity.eFSM_STATE.black)  {
		m_roomEntity = _entity;
	}

	private RoomEntity m_roomEntity = null;

	public override void Enter ()
	{
		if (null != m_roomEntity.glowFlashEffect) {
			GameObject.Destroy (m_roomEntity.glowFlashEffect.gameObject);
		}
	}

	public override void Update ()
	{
		// 흑씨앗 완료됬을때.
		if (m_roomEntity.Update_blackseed ()) {
			m_roomEntity.fsmClass.SetState (RoomEntity.eFSM_STATE.idle);
		}
	}

	public override void End ()
	{

	}
}
