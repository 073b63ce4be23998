using UnityEngine;

/// <summary>
/// 씨앗 Enity State를 방에 생성했을때 초기 상태.
/// </summary>
public class SeedState_idle : FsmState<RoomEntity.eFSM_STATE> {
	/// <summary>
	/// Waits 1 to 2 seconds (1 to 5 for the host dark creature), growing meanwhile, then starts
	/// moving. If no move can be set, the check repeats on every frame.
	/// </summary>
	public SeedState_idle(RoomEntity _entity) : base(RoomEntity.eFSM_STATE.idle)  {
		m_roomEntity = _entity;
	}

	private RoomEntity m_roomEntity = null;

	// 이상태에 머무는 시간.
	private float m_time 		= 0f;
	private float m_maxTime  	= 0f;

	public override void Enter ()
	{
		if (!m_roomEntity.isHostBlackSeed) {	// 흑씨앗 아님.
			m_roomEntity.Play_idle ();
			m_maxTime = Random.Range( 1f, 2f );
		} else {								// 흑씨앗
			m_maxTime = Random.Range( 1f, 5f );
		}

		m_time = 0f;
	}

	public override void Update ()
	{

		// 키우면 점점 씨앗의 크기가 커진다.
		m_roomEntity.Update_size ();

		m_time += Time.deltaTime;

		// 다음 상태로.
		if( m_time > m_maxTime ) {
			if (m_roomEntity.isHostBlackSeed == true) {	// 흑씨앗 상태
				if (m_roomEntity.SetMove_BlackSeed ()) {
					m_roomEntity.fsmClass.SetState (RoomEntity.eFSM_STATE.run);
					return;
				}
			} else {										// 일반 씨앗 상태
				if( m_roomEntity.SetMove() ) {
					m_roomEntity.fsmClass.SetState (RoomEntity.eFSM_STATE.run);
					return;
				}
			}

		}
	}

	public override void End ()
	{

	}
}
