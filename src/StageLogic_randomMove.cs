/*
 * Stage slot logic that sends the slot's mover to a random point at a set speed and picks a new
 * point each time the mover stops. Points come from a box collider's bounds when one is set,
 * otherwise from a randomly chosen sphere in rectList. Failures there log and return the world
 * origin.
 */
using UnityEngine;

public class StageLogic_randomMove : StageLogic 
{
	private StageSlot m_stageSlot;
	public RandomPosSphere[] rectList;
	public BoxCollider rect;
	public float speed = 1.0f;
	
	//==============================================================================================
	public override void Action( StageSlot _entity ) 
	{ 
		// Storing the slot first lets Update keep issuing moves; a null slot or a missing mover
		// leaves nothing to drive.
		m_stageSlot = _entity;
		if( null == m_stageSlot )
			return;
		if( null == m_stageSlot.mover )
			return;

		m_stageSlot.mover.SetMoveSpeed( speed );
		m_stageSlot.mover.SetMove( GetRectRandomPos() );
	}

	public Vector3 GetRectRandomPos()
	{
		if( null != rect )
		{
			return GetRectRandomPos_rect();
		}
		return GetRectRandomPos_rectList();
	}
	public Vector3 GetRectRandomPos_rectList()
	{
		if( rectList == null || rectList.Length <= 0 )
		{
			Debug.LogError( "StageLogic_randomMove()[ rectList == null || rectList.Length <= 0]");
			return Vector3.zero;
		}
		// Random.Range with int bounds excludes the upper bound, so every index can be chosen.
		RandomPosSphere _pos = rectList[UnityEngine.Random.Range(0, rectList.Length)];
		if( null == _pos )
		{
			Debug.LogError( "StageLogic_randomMove()[ _pos == null ]");
			return Vector3.zero;
		}
		return _pos.GetRandomPos();
	}

	public Vector3 GetRectRandomPos_rect()
	{
		Vector3 min = rect.bounds.center - rect.bounds.extents;
		Vector3 max = rect.bounds.center + rect.bounds.extents;
		// The height comes from the slot's position, so only x and z vary; this relies on Action
		// having stored the slot.
		Vector3 target = m_stageSlot.transform.position;
		
		target.x = UnityEngine.Random.Range(min.x, max.x);
		target.z = UnityEngine.Random.Range(min.z, max.z);
		
		return target;
	}

	//==============================================================================================
	private void Start()
	{
	}
	private void Update()
	{
		if( null == m_stageSlot )
			return;
		if( null == m_stageSlot.mover )
			return;

		if( m_stageSlot.mover.isStop )
		{
			Action( m_stageSlot );
		}
	}
}
