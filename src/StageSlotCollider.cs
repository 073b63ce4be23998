/*
 * Component placed on a slot's collider object that points back to its StageSlot.
 */
using UnityEngine;

public class StageSlotCollider : MonoBehaviour 
{
	public StageSlot slot;

}
