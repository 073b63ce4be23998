/*
 * Base behaviour for stage slot logic; Action is a no-op until a subclass overrides it.
 */
using UnityEngine;

public class StageLogic : MonoBehaviour 
{
	public virtual void Action( StageSlot _slot ){}
}
