/*
 * A placeable object in a stage. Slots marked isFindEntity are the ones the player looks for:
 * SetFind hides such a slot, reports it to the mission list, plays a sound and spawns a click
 * effect. EditFind prepares the slot by adding a mover when it has stage logic. For findable slots
 * it also adds a kinematic collider link back to the slot. Create then hands the slot to its
 * logic, and Start begins any animation at a random time.
 */
using UnityEngine;

public class StageSlot : MonoBehaviour 
{
	public bool isFindEntity = false;
	public StageLogic stageLogic;
	public int rightType = 0;
	[HideInInspector]
	public bool isFinded = false;
	public StageSlotCollider stagecollider;
	public StageEntityMover mover;
	public Animation ani;

	private bool m_isrotInit = false;

	//==============================================================================================
	public bool SetFind()
	{
		// Only findable slots respond; other slots return false and stay visible.
		if( true == isFindEntity )
		{
			isFinded = true;
			this.gameObject.SetActive( false );
			UIPlayDlg.instance.misstionList.Find( this );
			SoundMgr.Instance.PlayEffectSound( "sound/play_touch_success" );
			if( null != stagecollider )
			{
				MonoSingletonBase<GameLogicMgr>.instance.SetClickSuccEffect( stagecollider.transform.position );
			}
			return true;	
		}
		return false;
	}

	/// <summary>
	/// Reopening clears isFinded so the slot can be found again.
	/// </summary>
	public void Open()
	{
		this.gameObject.SetActive( true );
		isFinded = false;
	}

	//==============================================================================================
	public void EditFind()
	{
		ani = this.gameObject.GetComponentInChildren<Animation>();
		// Without a child Animation the slot itself holds the model.
		GameObject _model = ( null != ani ) ? ani.gameObject : this.gameObject;
		// The mover goes on the model so it moves the animated child. A slot without stage logic
		// gets no mover, which the logic components check for.
		if( null != stageLogic )
		{
			mover = _model.AddComponent<StageEntityMover>();
		}

		if( true == isFindEntity )
		{
			// A findable slot needs a collider on its model; without one, setup stops with a
			// warning and no collider link is made.
			Collider _col = _model.GetComponentInChildren<Collider>();
			if( null == _col )
			{
				Debug.LogWarning( "StageSlot::Open( collider not find )" );
				return;
			}
			// StageSlotCollider on the collider's object points back to this slot.
			stagecollider = _col.gameObject.AddComponent<StageSlotCollider>();
			stagecollider.slot = this;
			Rigidbody _body = _col.gameObject.GetComponent<Rigidbody>();
			if( null == _body )
			{
				_body = _col.gameObject.AddComponent<Rigidbody>();
			}
			// Kinematic so physics neither drops nor pushes the object.
			_body.isKinematic = true;
		}
	}

	//==============================================================================================
	public void Create()
	{
		if( null != stageLogic )
		{
			stageLogic.Action( this );
		}
	}
	private void Start()
	{
		// The guard runs the random-start setup once per component.
		if( m_isrotInit == true )
			return;
		m_isrotInit = true;

		if( null != ani && null != ani.clip )
		{
			// The start offset is random between 0 and 0.1 s before the clip end, so copies of the
			// same animation play out of step. For a 2 s clip it falls in 0 to 1.9 s.
			float _fstart = Random.Range(0, ani.clip.length - 0.1f );
			AnimationState _aniState = ani[ani.clip.name];
			ani.Play( ani.clip.name );
			_aniState.time = _fstart;
		}
	}
	public void Close()
	{
		this.gameObject.SetActive( false );
	}
}
