/*
 * Base behaviour for room slot logic; Action does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class RoomStageLogic : MonoBehaviour 
{
	public virtual void Action( RoomStageSlot _slot ){}
}
