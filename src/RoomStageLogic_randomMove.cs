/*
 * Picks random positions for a room slot, either inside a box collider's bounds or from one of
 * several random-point spheres. It does not override Action.
 */
using UnityEngine;

public class RoomStageLogic_randomMove : RoomStageLogic 
{
	public RandomPosSphere[] rectList;
	public BoxCollider rect;

	//==============================================================================================
	public Vector3 GetRectRandomPos()
	{
		// A set box collider takes precedence over the sphere list.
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
		RandomPosSphere _sphere = rectList[UnityEngine.Random.Range(0, rectList.Length)];
		if( null == _sphere )
		{
			Debug.LogError( "StageLogic_randomMove()[ _pos == null ]");
			return Vector3.zero;
		}
		return _sphere.GetRandomPos();
	}

	public Vector3 GetRectRandomPos_rect()
	{
		Vector3 min = rect.bounds.center - rect.bounds.extents;
		Vector3 max = rect.bounds.center + rect.bounds.extents;
		// Only x and z are randomized within the box bounds; y keeps this object's own height.
		Vector3 target = this.transform.position;

		target.x = UnityEngine.Random.Range(min.x, max.x);
		target.z = UnityEngine.Random.Range(min.z, max.z);

		return target;
	}
}
