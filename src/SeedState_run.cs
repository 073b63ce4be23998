using UnityEngine;

/// <summary>
/// 자기 방안에서 움직이는 상태.
/// </summary>
public class SeedState_run : FsmState<RoomEntity.eFSM_STATE> {
	/// <summary>
	/// Walks within the room and returns to idle when the mover stops.
	/// </summary>
	public SeedState_run(RoomEntity _entity) : base(RoomEntity.eFSM_STATE.run)  {
		m_roomEntity = _entity;
	}

	private RoomEntity m_roomEntity = null;

	public override void Enter ()
	{
		// The dark creature keeps the chase path that idle set before this state.
		if (!m_roomEntity.isHostBlackSeed) {
			m_roomEntity.Play_run ();
			m_roomEntity.SetMove ();
		}
	}

	public override void Update ()
	{
		// 키우면 점점 씨앗의 크기가 커진다.
		m_roomEntity.Update_size ();

		// 원하는 곳까지 이동을 완료.
		if (m_roomEntity.mover.isStop) {
			m_roomEntity.fsmClass.SetState (RoomEntity.eFSM_STATE.idle);
			return;
		}
	}

	public override void End ()
	{

	}
}
