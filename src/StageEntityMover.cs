/*
 * Moves its transform toward the current target point at a set speed and turns it toward the
 * travel direction each frame. SetMove starts a move along a path of one or more points. Update
 * walks the points in order until the last one is reached, and then the mover stops itself. Stage
 * logic components watch isStop to issue the next move. Helpers snap a target to half-unit offsets
 * and test for free space with a NavMesh raycast.
 */
using UnityEngine;
using System;

[Serializable]
public class StageEntityMover : MonoBehaviour 
{
	public enum eMOVE_TYPE
	{
		path,			// 경로
		target,			// 단일 타겟
	}
	/// <summary>
	/// Index into m_path of the point currently targeted.
	/// </summary>
	[SerializeField]
	private int m_iPathIndex = 0;
	[SerializeField]
	protected bool m_isStop = true;
	[SerializeField]
	private eMOVE_TYPE m_moveType;
	[SerializeField]
	protected float m_moveSpeed = 1f;
	[SerializeField]
	protected float m_fRotSpeed = 0.1f;
	[SerializeField]
	protected Vector3 m_target = Vector3.zero;
	/// <summary>
	/// Points of the current move; only SetMove assigns it.
	/// </summary>
	private Vector3[] m_path = null;

	//==============================================================================================
	public eMOVE_TYPE getMoveType{ get { return m_moveType; }}
	public float getMoveAniSpeed{ get{return getMoveSpeed;}}
	public void Update()
	{
		if( true == isStop )
			return;
		switch(m_moveType)
		{
		case eMOVE_TYPE.path:		Update_Path();		break;			
		}
	}
	private void Update_Path()
	{
		// The step length is m_moveSpeed × deltaTime: at speed 2 and 0.016 s the object moves
		// 0.032 toward m_target. When it is closer than that it lands exactly on the target, then
		// takes the next path point or stops after the last.
		Vector3 diff = m_target - this.getPos;
		float dist = m_moveSpeed * Time.deltaTime;
		
		// Turning uses the direction to the target and m_fRotSpeed, and happens even on the frame
		// the point is reached.
		this.SetRot( Mover.GetRotateY( this.getRot, diff.normalized, this.getRotSpeed ) );
		if( dist < diff.magnitude )
		{
			Vector3 pos = diff.normalized * dist;
			this.SetPos( this.getPos + pos );
		}else
		{
			this.SetPos( this.getPos + diff );
			++m_iPathIndex;
			if( m_path.Length > m_iPathIndex )
			{
				m_target = m_path[m_iPathIndex];

			}else
			{
				this.Stop();
			}
		}
	}



	//==============================================================================================
	public bool isStop{ get{return m_isStop;}}
	public void Stop(){ m_isStop = true; }
	public float getRotSpeed{ get{return m_fRotSpeed;}}

	public void SetPos( Vector3 pos ){ this.transform.position = pos; }
	public void SetRot( Quaternion rot ){ this.transform.rotation = rot; }
	public Quaternion getRot{ get{ return this.transform.rotation;}	}
	public Vector3 getPos{ get{ return this.transform.position; } }
	public Vector3 getTargetPos{ get{ return m_target; } }
	/// <summary>
	/// Reports 1 when the set speed is zero or negative, while movement itself uses the raw
	/// m_moveSpeed.
	/// </summary>
	public float getMoveSpeed{ get{ return m_moveSpeed <= 0f ? 1f : m_moveSpeed; } }
	public void SetMoveSpeed( float _fspeed )
	{
		m_moveSpeed = _fspeed;
	}
	/// <summary>
	/// A single point becomes a one-element path, so the mover stops on arrival.
	/// </summary>
	public void SetMove( Vector3 _pos )
	{
		m_moveType = eMOVE_TYPE.path;
		m_isStop = false;
		m_target = _pos;
		m_path = new Vector3[1];
		m_path[0] = _pos;
	}
	/// <summary>
	/// An empty path is logged and ignored, leaving the current move unchanged. The array is stored
	/// by reference, so later changes to it affect the move.
	/// </summary>
	public void SetMove( Vector3[] path )
	{
		if( path.Length <= 0 )
		{
			Debug.LogError( "path.Length <=0" );
			return;
		}
		m_moveType = eMOVE_TYPE.path;
		m_isStop = false;
		m_target = path[0];		
		m_iPathIndex = 0;
		m_path = path;
	}

	/// <summary>
	/// Each axis with a nonzero direction snaps half a unit from its rounded value, back against
	/// the direction. For example, x 3.2 moving +x becomes 2.5 and moving −x becomes 3.5. Axes with
	/// zero direction keep their value.
	/// </summary>
	public Vector3 GetConvertPos( Vector3 _target, Vector3 _dir )
	{
		if( _dir.x > 0 )
			_target.x = Mathf.Round(_target.x) - 0.5f;
		else if( _dir.x < 0 )
			_target.x = Mathf.Round(_target.x) + 0.5f;

		if( _dir.z > 0 )
			_target.z = Mathf.Round(_target.z) - 0.5f;
		else if( _dir.z < 0 )
			_target.z = Mathf.Round(_target.z) + 0.5f;

		return _target;
	}

	public bool IsEnableDirMove( Vector3 _dir )
	{
		NavMeshHit _hit;
		// Casts on the NavMesh across all areas, from the current position to _dir × 300 away.
		// Movement counts as possible when the hit point is at least 1 unit away.
		NavMesh.Raycast( getPos, getPos + _dir * 300, out _hit, -1 );
		if( MathUtil.GetDistance( _hit.position, getPos ) < 1f )
		{		
			return false;
		}
		return true;
	}
	// ---------------- Render. -----------------------
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(m_target, 0.1f);
	}
}
