using UnityEngine;

/// <summary>
/// One place in the room: the creatures put here walk inside stageLogic's area with these
/// animations and speed, and their tap effects play from here.
/// </summary>
public class RoomStageSlot : MonoBehaviour
{
	public string idle_ani = "idle";
	public string run_ani = "run";
	public float run_speed = 1f;

	// 이동 영역.
	public RoomStageLogic_randomMove stageLogic;

	// 보상을 얻었을때 / 흑씨앗을 없앴을때 이펙트.
	public GameObject touchEffect;
	public GameObject touchEffect_blackseed;

	//==============================================================================================
	public void TouchEffect( Vector3 _pos )
	{
		PlayEffect( touchEffect, _pos );
	}

	public void TouchEffect_blackseed( Vector3 _pos )
	{
		PlayEffect( touchEffect_blackseed, _pos );
	}

	/// <summary>
	/// Moves the effect to the point and turns it off and on, so it restarts even while active.
	/// </summary>
	private void PlayEffect( GameObject _effect, Vector3 _pos )
	{
		if( null == _effect )
			return;

		_effect.transform.position = _pos;
		_effect.SetActive( false );
		_effect.SetActive( true );
	}
}
