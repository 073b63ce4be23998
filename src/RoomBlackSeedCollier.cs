/*
 * Handles the trigger of a black-seed host. When the host touches another entity's collider that
 * is not black yet, the host drops its target and switches to come_back, and the touched entity
 * gets the black seed and switches to its black state.
 */
using UnityEngine;

public class RoomBlackSeedCollier : MonoBehaviour {

	public RoomEntity roomEntity;

	void OnTriggerEnter(Collider other)
	{
		if (null == roomEntity)
		{
			return ;
		}


		if (false == roomEntity.isHostBlackSeed)
		{
			return;
		}



		RoomEntityCollier t_collier = other.gameObject.GetComponent<RoomEntityCollier>();

		if (null == t_collier)
		{
			return;
		}

		if (null == t_collier.roomEntity)
		{
			return;
		}

		if (t_collier.roomEntity.isBlackSeed)
		{
			return ;
		}

		roomEntity.blackseed_target = null;
		roomEntity.fsmClass.SetState(RoomEntity.eFSM_STATE.come_back);


		t_collier.roomEntity.ApplyBlackSeed();
		t_collier.roomEntity.fsmClass.SetState(RoomEntity.eFSM_STATE.black);


	}
}
