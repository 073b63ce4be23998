using UnityEngine;

/// <summary>
/// 씨앗 객체의 이동 함수관련 기능들을 모아놓은 객체.
/// </summary>
public class RoomEntityMover {
	/// <summary>
	/// Moves a creature along a list of points; it does not path-find.
	/// </summary>
	public RoomEntityMover(RoomEntity _entity) {
		m_roomEntity = _entity;
	}

	/// <summary>
	/// 이동상태 열거형.
	/// </summary>
	public enum eMOVE_TYPE {
		path = 0,	// Path값에 따라 이동한다.
		target = 1,	// 타겟 포인트로 이동한다.
	}

	[SerializeField]
	protected bool	m_isStop		= true;

	/// <summary>
	/// 이동속도
	/// </summary>
	[SerializeField]
	protected float	m_moveSpeed 	= 1f;

	/// <summary>
	/// 회전 속도.
	/// </summary>
	[SerializeField]
	protected float m_fRotSpeed 	= 0.1f;

	/// <summary>
	/// 목표점.
	/// </summary>
	[SerializeField]
	protected Vector3 m_target 		= Vector3.zero;

	/// <summary>
	/// Path로 움직이려고할때의 현재 인덱스를 저장한다.
	/// </summary>
	[SerializeField]
	private int m_iPathIndex		= 0;

	/// <summary>
	/// 현재 상태.
	/// </summary>
	[SerializeField]
	private eMOVE_TYPE m_moveType = eMOVE_TYPE.path;

	/// <summary>
	/// Path 값으회 저장.
	/// </summary>
	private Vector3[] m_path = null;

	/// <summary>
	/// 해당 씨앗.
	/// </summary>
	private RoomEntity m_roomEntity = null;

	/// <summary>
	/// 현재 이동 상태를 리던한다.
	/// </summary>
	/// <value>The type of the get move.</value>
	public eMOVE_TYPE	getMoveType {
		get {
			return m_moveType;
		}
	}

	/// <summary>
	/// 이동속도에 따른 애니메이션 속도를 리턴해준다.
	/// </summary>
	/// <value>The get move ani speed.</value>
	public float getMoveAniSpeed {
		get {
			return getMoveSpeed;
		}
	}

	public void Update() {
		if (isStop) {
			return;
		}

		if (m_moveType == eMOVE_TYPE.path) {
			Update_Path ();
		}
	}

	/// <summary>
	/// 이동 상태.
	/// </summary>
	private void Update_Path() {

		Vector3 v 		= m_target - getPos;

		float moveSpeed = m_moveSpeed * Time.deltaTime;

		// 회전 체크.
		SetRot (Mover.GetRotateY (getRot, v.normalized, getRotSpeed));

		// If the step would overshoot, the creature snaps onto the point and moves on to the next,
		// so it never passes a point within one frame.
		if (moveSpeed < v.magnitude) {
			// 목표점까지 못갔을때.
			Vector3 pos = v.normalized * moveSpeed;
			SetPos (getPos + pos);
		} else {

			SetPos (getPos + v);


			++m_iPathIndex;
			// Once the index passes the last point the mover stops; the path is not looped.
			if (m_path.Length > m_iPathIndex) {
				// 다음
				m_target = m_path [m_iPathIndex];
			} else {
				Stop ();
			}
		}
	}

	/// <summary>
	/// 이동 상태이냐 대기 상태 이냐를 리턴해준다.
	/// </summary>
	/// <value><c>true</c> if this instance is stop; otherwise, <c>false</c>.</value>
	public bool isStop {
		get {
			return m_isStop;
		}
	}

	/// <summary>
	/// 강제적으로 대기 상태로 변경시킨다.
	/// </summary>
	public void Stop() {
		m_isStop = true;
	}

	/// <summary>
	/// 회전 체크 속도.
	/// </summary>
	/// <value>The get rot speed.</value>
	public float getRotSpeed {
		get {
			return m_fRotSpeed;
		}
	}

	/// <summary>
	/// 해당 씨앗의 포지션을 변경시킨다.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void SetPos( Vector3 pos ) {
		m_roomEntity.transform.position = pos;
	}

	/// <summary>
	/// 해당 씨앗의 회전값을 등록해준다.
	/// </summary>
	/// <param name="rot">Rot.</param>
	public void SetRot( Quaternion rot ) {
		m_roomEntity.transform.rotation = rot;
	}

	/// <summary>
	/// 해당 씨앗의 회전값을 리턴한다.
	/// </summary>
	/// <value>The get rot.</value>
	public Quaternion getRot {
		get {
			return m_roomEntity.transform.rotation;
		}
	}

	/// <summary>
	/// 해당 씨앗의 포지션 값을 리턴한다.
	/// </summary>
	/// <value>The get position.</value>
	public Vector3 getPos {
		get {
			return m_roomEntity.transform.position;
		}
	}

	/// <summary>
	/// 목표 좌표를 리턴한다.
	/// </summary>
	/// <value>The get target position.</value>
	public Vector3 getTargetPos {
		get {
			return m_target;
		}
	}

	/// <summary>
	/// 이동 속도를 리턴한다.
	/// </summary>
	/// <value>The get move speed.</value>
	public float getMoveSpeed {
		get {
			// Zero or negative speed reads as 1 here only; the movement itself uses the raw value.
			return m_moveSpeed <= 0 ? 1f : m_moveSpeed;
		}
	}

	/// <summary>
	/// 이동속도를 재조절 해준다.
	/// </summary>
	/// <param name="_fspeed">Fspeed.</param>
	public void SetMoveSpeed(float _fspeed) {
		m_moveSpeed = _fspeed;
	}

	/// <summary>
	/// 해당 좌표로 이동합니다.
	/// </summary>
	/// <param name="_pos">Position.</param>
	public void SetMove(Vector3 _pos) {
		m_moveType = eMOVE_TYPE.path;
		m_isStop 	= false;
		m_target	= _pos;

		// A single target becomes a one-point path, reusing the path update.
		m_path 		= new Vector3[1] { _pos };
	}

	/// <summary>
	/// Path를 직접 세팅시켜서 이동시킨다.
	/// </summary>
	/// <param name="path">Path.</param>
	public void SetMove(Vector3[] path) {

		// An empty path is refused, so the previous movement continues.
		if (path.Length <= 0) {
			Debug.LogError ("path.Length <=0");
			return;
		}

		m_moveType = eMOVE_TYPE.path;
		m_isStop = false;
		m_target = path [0];
		m_iPathIndex = 0;
		m_path = path;
	}
	/// <summary>
	/// 벽면에 부딪히지 않도록 포인트를 조절한다.
	/// </summary>
	/// <returns>The convert position.</returns>
	/// <param name="_target">Target.</param>
	/// <param name="_dir">Dir.</param>
	public Vector3 GetConvertPos( Vector3 _target, Vector3 _dir ) {

		if (_dir.x > 0) {
			// Snaps to 0.5 back from the nearest whole coordinate, against the direction of
			// travel: moving +x toward 3.2 gives 2.5.
			_target.x = Mathf.Round (_target.x) - 0.5f;
		} else if (_dir.x < 0) {
			_target.x = Mathf.Round (_target.x) + 0.5f;
		}

		if (_dir.z > 0) {
			_target.z = Mathf.Round (_target.z) - 0.5f;
		} else if (_dir.z < 0) {
			_target.z = Mathf.Round (_target.z) + 0.5f;
		}

		return _target;
	}

	/// <summary>
	/// 내비메쉬에 체크로 벽면에 부딪히는지 검사한다.
	/// </summary>
	/// <returns><c>true</c>, if enable dir move was ised, <c>false</c> otherwise.</returns>
	/// <param name="_dir">Dir.</param>
	public bool IsEnableDirMove(Vector3 _dir) {

		NavMeshHit hit;
		NavMesh.Raycast(getPos, getPos + _dir * 300f, out hit, -1);
		// Counts a wall closer than 1 unit along the direction as blocked.
		if( MathUtil.GetDistance(hit.position, getPos ) < 1f ) {
			return false;
		}

		return true;
	}

	public void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (m_target, 0.1f);
	}
}
