/*
 * Stage slot logic that walks a slot's mover along a fixed list of points at a set speed. It
 * restarts the same path whenever the mover stops, so the route loops.
 */
using UnityEngine;

public class StageLogic_move : StageLogic 
{
	public Vector3[] posList;
	public float speed = 1.0f;
	private StageSlot m_stageSlot;
	
	//==============================================================================================
	private void Awake()
	{
		// An empty list is replaced by the object's own position, so SetMove always receives at
		// least one point.
		if( posList.Length <= 0 )
		{
			posList = new Vector3[1];
			posList[0] = this.transform.position;
		}
	}
	public override void Action( StageSlot _entity ) 
	{ 
		m_stageSlot = _entity;
		if( null == m_stageSlot )
			return;
		if( null == m_stageSlot.mover )
			return;
		
		m_stageSlot.mover.SetMoveSpeed( speed );
		m_stageSlot.mover.SetMove( posList );
	}

	//==============================================================================================
	private void Update()
	{
		if( null == m_stageSlot )
			return;
		if( null == m_stageSlot.mover )
			return;

		// Restarting on stop repeats the path from its first point.
		if( m_stageSlot.mover.isStop )
		{
			Action( m_stageSlot );
		}
	}
}
