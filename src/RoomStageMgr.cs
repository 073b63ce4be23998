using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Room scene manager: puts every collected creature into its slot and spawns the ones collected
/// later, lets the black seed out, opens the random box and the talk bubbles, turns a tap into a
/// creature's Touch and shows the bought shop items' models.
/// </summary>
public class RoomStageMgr : MonoSingletonBase<RoomStageMgr>
{
	// Slot i holds the creature of entity table index i (index 0 is the black seed); with fewer
	// slots the index wraps around.
	public RoomStageSlot[] slotList;

	// A creature starts this far under its slot and the spawn state raises it at this speed.
	public float spawn_start_y = -2f;
	public float spawn_moveup_speed = 2f;

	// Every blackseed_check_time seconds the black seed comes out with this chance in percent,
	// lowered by the bought shop items.
	public int blackseed_spawn_rate = 30;
	public float blackseed_check_time = 60f;

	public RoomBox randomBox;

	public UIRoomTalk[] talkList;

	// Room shop item models by shape index; child n-1 is the look at level n.
	public GameObject[] mushroomModelList;
	public GameObject[] charModelList;

	private int m_collectCount = -1;
	private float m_blackSeedTime = 0f;

	//==============================================================================================
	void Start()
	{
		GameBaseMgr.Instance.CheckLoad();

		ResetLookModel();
		SpawnCollect();

		// The first check comes one full interval after entering the room.
		m_blackSeedTime = 0f;

		// The box is offered until it is opened once in this session.
		if( null != randomBox )
		{
			if( XcSingleton<GameInfoMgr>.Instance.isRandomBoxClick )
				randomBox.Close();
			else
				randomBox.Open();
		}
	}

	void Update()
	{
		if( m_collectCount != XcSingleton<GameInfoMgr>.Instance.collectData.getCollectList.Count )
		{
			SpawnCollect();
		}

		Update_BlackSeed();

		if( UIRoomTalk.RoomUpdate() )
		{
			OpenRoomTalk();
		}
	}

	//==============================================================================================
	/// <summary>
	/// Tap on the room: the nearest creature, box or black seed hit gets Touch.
	/// </summary>
	public void Update_InputClick()
	{
		Camera cam = Camera.main;
		if( null == cam )
			return;

		Ray ray = cam.ScreenPointToRay( Input.mousePosition );
		RaycastHit hit;
		if( false == Physics.Raycast( ray, out hit, 10000f, 1 << LayerMask.NameToLayer( "Default" ) ) )
			return;

		RoomEntityCollier collier = hit.collider.gameObject.GetComponent<RoomEntityCollier>();
		if( null == collier || null == collier.roomEntity )
			return;

		collier.roomEntity.Touch();
	}

	//==============================================================================================
	/// <summary>
	/// Spawns every collected creature that has no live entity; the black seed only while it is out.
	/// A creature collected since the last visit plays the spawn effect.
	/// </summary>
	void SpawnCollect()
	{
		List<CollectSaveData> list = XcSingleton<GameInfoMgr>.Instance.collectData.getCollectList;
		m_collectCount = list.Count;

		for( int i = 0; i < list.Count; ++i )
		{
			CollectSaveData data = list[i];
			if( null == data || null != data.roomEntity )
				continue;

			if( 0 == data.tableIdx && false == data.isBlackSeed )
				continue;

			if( null == SpawnEntity( data ) )
				continue;

			if( data.tableIdx == GameBaseMgr.Instance.rewardCollectIndex )
			{
				GameBaseMgr.Instance.rewardCollectIndex = -1;
				if( null != MonoSingletonBase<UIRoomDlg>.instance && null != MonoSingletonBase<UIRoomDlg>.instance.seedSpawnEffect )
				{
					MonoSingletonBase<UIRoomDlg>.instance.seedSpawnEffect.SetActive( false );
					MonoSingletonBase<UIRoomDlg>.instance.seedSpawnEffect.SetActive( true );
				}
			}
		}
	}

	/// <summary>
	/// Creates the creature's model in its slot, links it to its save data and starts it rising.
	/// </summary>
	RoomEntity SpawnEntity( CollectSaveData _data )
	{
		EntityRecord record = _data.getEntityRecord;
		if( null == record )
		{
			Debug.LogError( "RoomStageMgr::SpawnEntity()[ no entity record : " + _data.tableIdx );
			return null;
		}

		RoomStageSlot slot = GetSlot( _data.tableIdx );
		if( null == slot )
		{
			Debug.LogError( "RoomStageMgr::SpawnEntity()[ no slot : " + _data.tableIdx );
			return null;
		}

		GameObject go = ResUtil.CreateGameObject( record.path, slot.transform );
		if( null == go )
			return null;

		RoomEntity entity = go.GetComponent<RoomEntity>();
		if( null == entity )
		{
			entity = go.AddComponent<RoomEntity>();
		}

		entity.Init( slot, _data );
		_data.roomEntity = entity;

		if( _data.isBlackSeed && 0 != _data.tableIdx )
		{
			// 흑씨앗이 된 씨앗은 제자리에서 다시 검게 변한다.
			go.transform.localPosition = Vector3.zero;
			entity.fsmClass.SetState( RoomEntity.eFSM_STATE.black );
		}
		else
		{
			SetSpawn( entity );
		}
		return entity;
	}

	void SetSpawn( RoomEntity _entity )
	{
		_entity.transform.localPosition = new Vector3( 0f, spawn_start_y, 0f );
		_entity.fsmClass.SetState( RoomEntity.eFSM_STATE.spawn );
	}

	RoomStageSlot GetSlot( int _tableIdx )
	{
		if( null == slotList || slotList.Length <= 0 )
			return null;

		return slotList[ _tableIdx % slotList.Length ];
	}

	//==============================================================================================
	void Update_BlackSeed()
	{
		m_blackSeedTime += Time.deltaTime;
		if( m_blackSeedTime < blackseed_check_time )
			return;

		m_blackSeedTime = 0f;
		OpenBlackSeed();
	}

	/// <summary>
	/// Lets the black seed (table index 0) out when it is not out yet and a creature is there to
	/// chase; a tap hides it again.
	/// </summary>
	void OpenBlackSeed()
	{
		CollectDataManagement collectData = XcSingleton<GameInfoMgr>.Instance.collectData;

		CollectSaveData data = collectData.GetCollectData( 0 );
		if( null != data && data.isBlackSeed )
			return;

		if( null == collectData.GetSpawnData_random() )
			return;

		int rate = blackseed_spawn_rate - XcSingleton<GameInfoMgr>.Instance.GetBlackSeedSpawnRate();
		if( Random.Range( 0, 100 ) >= rate )
			return;

		if( null == data )
		{
			collectData.AddCollectData( 0 );
			data = collectData.GetCollectData( 0 );
			if( null == data )
				return;
		}

		data.isBlackSeed = true;
		collectData.isNeedSave = true;

		if( null == data.roomEntity )
		{
			SpawnCollect();
			return;
		}

		data.roomEntity.gameObject.SetActive( true );
		data.roomEntity.blackseed_target = null;
		SetSpawn( data.roomEntity );
	}

	//==============================================================================================
	void OpenRoomTalk()
	{
		if( null == talkList || talkList.Length <= 0 )
			return;

		UIRoomTalk talk = talkList[ Random.Range( 0, talkList.Length ) ];
		if( null == talk )
			return;

		talk.Open();
	}

	//==============================================================================================
	/// <summary>
	/// Shows a shop item's model at its level: level 0 hides it, level n shows child n-1 (the last
	/// child above that).
	/// </summary>
	public void SetLookModel( eSHAPE_TYPE _type, int _shapeIndex, int _level )
	{
		GameObject[] list = GetLookModelList( _type );
		if( null == list )
			return;

		if( _shapeIndex < 0 || _shapeIndex >= list.Length || null == list[_shapeIndex] )
		{
			Debug.LogError( "RoomStageMgr::SetLookModel()[ no model : " + _type + " " + _shapeIndex );
			return;
		}

		GameObject model = list[_shapeIndex];
		model.SetActive( _level > 0 );

		Transform t = model.transform;
		if( t.childCount <= 0 )
			return;

		int show = Mathf.Clamp( _level, 1, t.childCount ) - 1;
		for( int i = 0; i < t.childCount; ++i )
		{
			t.GetChild( i ).gameObject.SetActive( i == show );
		}
	}

	GameObject[] GetLookModelList( eSHAPE_TYPE _type )
	{
		switch( _type )
		{
		case eSHAPE_TYPE.MUSHROOM:
			return mushroomModelList;
		case eSHAPE_TYPE.CHAR:
			return charModelList;
		}
		return null;
	}

	/// <summary>
	/// Hides every model, then shows the bought ones at their levels.
	/// </summary>
	void ResetLookModel()
	{
		HideModel( mushroomModelList );
		HideModel( charModelList );

		List<ShopSaveData> list = XcSingleton<GameInfoMgr>.Instance.shopData.getShopDataList;
		for( int i = 0; i < list.Count; ++i )
		{
			ShopRecord record = list[i].getRecord;
			if( null == record )
				continue;

			SetLookModel( record.shape_type, record.shape_index, list[i].level );
		}
	}

	void HideModel( GameObject[] _list )
	{
		if( null == _list )
			return;

		for( int i = 0; i < _list.Length; ++i )
		{
			if( null != _list[i] )
				_list[i].SetActive( false );
		}
	}
}
