using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives one creature in a room: its state machine, scale growth, darkening as a dark variant, and
/// the tap rewards. States are registered in Awake, so fsmClass is empty until then.
/// </summary>
public class RoomEntity : MonoBehaviour {
	public FsmClass<eFSM_STATE> fsmClass = new FsmClass<eFSM_STATE>();

	private Animation m_animation = null;

	// 해당 방상태
	private RoomStageSlot m_roomStageSlot = null;

	private TargetValue	m_scaleTarget 		= new TargetValue();

	// 세이브되어있는 데이타.
	private CollectSaveData m_collectsavedata 	= null;

	// Bip001 라는 뼈대를 기준으로 이펙트를 띄운다.
	private Transform m_bipDummy;

	// 흑씨앗 색 맵핑.
	private List<Material> m_material = new List<Material>();

	private RoomEntityMover m_mover = null;

	/// <summary>
	/// 랜덤 흑씨앗에게 환생되었을때 target을 잠시 유지시켜준다.
	/// 한번 흑씨앗이 되면 원상복귀 할려고 고르면 먼저 흑씨앗 타겟을 잡아주기때문에.
	/// </summary>
	public RoomEntity blackseed_target = null;

	public EffectCtrl glowFlashEffect;

	/// <summary>
	/// 흑씨앗 적용한다.
	/// </summary>
	public void ApplyBlackSeed () {
		if( null == m_collectsavedata ) {
			return;
		}
		m_collectsavedata.isBlackSeed = true;
	}

	/// <summary>
	/// 흑씨앗 인가를 리턴해준다.
	/// </summary>
	/// <returns><c>true</c>, if black seed was ised, <c>false</c> otherwise.</returns>
	public bool isBlackSeed {
		get {
			if( null == m_collectsavedata ) {
				return false;
			}
			return m_collectsavedata.isBlackSeed;
		}
	}

	/// <summary>
	/// 자기 자신이 흑씨앗인가 리턴해준다.
	/// </summary>
	public bool isHostBlackSeed {
		get {
			if( null == m_collectsavedata ) {
				return false;
			}
			// Table index 0 marks the creature that is itself the dark one, as distinct from
			// isBlackSeed, which marks one that was darkened by it.
			return m_collectsavedata.tableIdx == 0;
		}
	}

	/// <summary>
	/// 움직임 관련한 Mover를 리턴한다.
	/// </summary>
	/// <value>The mover.</value>
	public RoomEntityMover mover {
		get {
			return m_mover;
		}
	}

	public void Play_idle() {

		if( null == m_animation ) {
			return;
		}


		// Checks the idle clip exists before cross-fading, so a missing clip is logged instead of
		// played silently. Assumes Init has set the slot.
		if (null == m_animation.GetClip (m_roomStageSlot.idle_ani)) {
			Debug.LogError (" no have ani : " + m_roomStageSlot.idle_ani);
			return;
		}
		m_animation.CrossFade (m_roomStageSlot.idle_ani);
	}

	public void Play_run() {

		if( null == m_animation ) {
			return;
		}
		m_animation.CrossFade(  m_roomStageSlot.run_ani );
	}

	/// <summary>
	/// 크기 증가에 따른 반짝 이펙트를 플레이한다.
	/// </summary>
	public void PlayGrowFlashEffect() {

		if (null != glowFlashEffect) {
			glowFlashEffect.Open ();
			return;
		}

		// The effect is created once under the Bip001 bone and reused through Open on later calls.
		GameObject go = ResUtil.CreateGameObject ("Fx/glowflash", GetBipDummy ());
		if (null == go) {
			return;
		}
		glowFlashEffect = go.AddComponent<EffectCtrl> ();
	}

	/// <summary>
	/// 반짝 이펙트 사이즈.
	/// </summary>
	/// <param name="_size">Size.</param>
	public void SetGrowFlashEffectSize(float _size) {
		if (null == glowFlashEffect) {
			return;
		}
		glowFlashEffect.SetSize (_size);
	}

	/// <summary>
	/// 씨앗의 Bip001 뼈대 정보 리턴.
	/// </summary>
	/// <returns>The bip dummy.</returns>
	public Transform GetBipDummy() {
		// Cached on first call; if the bone is absent the lookup repeats on every call.
		if (null == m_bipDummy) {
			m_bipDummy = ResUtil.FindName (transform, "Bip001");
		}
		return m_bipDummy;
	}

	/// <summary>
	/// 씨앗의 Bip001 뼈대 월드 좌표값 리턴.
	/// </summary>
	/// <returns>The bip dummy position.</returns>
	public Vector3 GetBipDummyPos() {
		Transform t = GetBipDummy ();

		if (null == t) {
			// 뼈대가 없으면 현재 씨앗의 포지션이라도 리턴.
			return transform.position;
		}

		return t.position;
	}

	/// <summary>
	/// 자기 방 함수 기준으로 다른씨앗에게 움직인다.
	/// </summary>
	/// <returns><c>true</c>, if move was set, <c>false</c> otherwise.</returns>
	public bool SetMove() {

		if (null == m_roomStageSlot) {
			return false;
		}

		if (null == m_roomStageSlot.stageLogic) {
			return false;
		}

		m_mover.SetMoveSpeed( m_roomStageSlot.run_speed );
		m_mover.SetMove (m_roomStageSlot.stageLogic.GetRectRandomPos ());

		return true;
	}

	/// <summary>
	/// 잘못 가는곳까지 갔을때 원래대로 돌아오는 함수.
	/// </summary>
	public void SetComeBack() {

		// IDLE 플레이후 원래 자기 건물 기준으로 움직인다.
		blackseed_target = null;
		Vector3 targetpos = m_roomStageSlot.transform.position;

		// Aims above the slot rather than at its base, scaled by this creature's own height (scale
		// 2 gives a lift of 2.8).
		targetpos.y += transform.localScale.y * 1.4f;
		
		Vector3 start = transform.position;
		

		Vector3[] arrPath = new Vector3[10];

		Vector3 pos = Vector3.zero;

		// The control point starts at the midpoint of start and target and is pushed 10 units
		// along a vector perpendicular to the travel direction, so the path bends in an arc
		// instead of a straight line.
		pos = (transform.position + targetpos) * 0.5f;
		Vector3 v1 = Vector3.Cross ((targetpos - start).normalized, Vector3.down);

		Vector3 v2 = Vector3.Cross ((targetpos - start).normalized, v1);

		v2 *= 10f;

		pos += v2;

		// Samples t = 0.1 to 1.0, skipping t = 0, so the first point is already past the start and
		// the last point equals the target.
		for (int i = 0; i < 10; ++i) {
			arrPath[i] = MathUtil.GetBezier3(start, pos, targetpos, (i + 1) * 0.1f);
		}

		m_mover.SetMoveSpeed (3f);
		m_mover.SetMove (arrPath);
	}

	/// <summary>
	/// 자기 자신이 흑씨앗이면 상대를 찾아서 간다.
	/// </summary>
	/// <returns><c>true</c>, if move blackseed was set, <c>false</c> otherwise.</returns>
	public bool SetMove_BlackSeed() {

		if (null == blackseed_target) {
			// A target is chosen only when none is held, so a dark creature keeps chasing the same
			// one until blackseed_target is cleared in SetComeBack.
			CollectSaveData saveData = XcSingleton<GameInfoMgr>.Instance.collectData.GetSpawnData_random();
			if (saveData == null) {
				return false;
			}

			// 무조건 흑씨앗이 아닌 씨앗을 타겠으로 삼으시어~~
			blackseed_target = saveData.roomEntity;
		}

		if (null == blackseed_target) {
			return false;
		}

		Vector3 targetpos = blackseed_target.transform.position;
		// Same arc as SetComeBack, aimed above the chosen creature.
		targetpos.y += blackseed_target.transform.localScale.y * 1.4f;

		Vector3 start = transform.position;


		Vector3[] arrPath = new Vector3[10];

		Vector3 pos = Vector3.zero;

		pos = (transform.position + targetpos) * 0.5f;
		Vector3 v1 = Vector3.Cross ((targetpos - start).normalized, Vector3.down);

		Vector3 v2 = Vector3.Cross ((targetpos - start).normalized, v1);

		v2 *= 10f;

		pos += v2;

		for (int i = 0; i < 10; ++i) {
			arrPath[i] = MathUtil.GetBezier3(start, pos, targetpos, (i + 1) * 0.1f);
		}

		m_mover.SetMoveSpeed (3f);
		m_mover.SetMove (arrPath);
		return true;
	}

	/// <summary>
	/// 자기 자신이 흑씨앗일때 png 컬러를 알파 조정을 해준다.
	/// </summary>
	/// <returns><c>true</c>, if blackseed was updated, <c>false</c> otherwise.</returns>
	public bool Update_blackseed() {

		if (null == m_collectsavedata) {
			return false;
		}

		// Each renderer's own material copy is taken once, on the first call, so darkening alters
		// only this creature and not the shared asset; the copies go with the creature. Unlit/
		// Transparent materials are left out and never darken.
		if( m_material.Count <= 0 ) {
			SkinnedMeshRenderer sr = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			if( null != sr ) {
				Material mat = sr.material;
				sr.material = mat;
				m_material.Add( mat );
			}

			MeshRenderer[] srList = gameObject.GetComponentsInChildren<MeshRenderer>();
			for( int i = 0; i < srList.Length; ++i ) {
				if (srList [i].material.shader.name == "Unlit/Transparent") {
					continue;
				}
				Material mat = srList[i].material;
				srList[i].material = mat;
				m_material.Add( mat );
			}
		}

		bool isFinish = true;
		for( int i = 0; i < m_material.Count; ++i ) {

			// png color 등을 조정하여서 흑씨앗 연출을 한다.
			Color col = m_material[i].color;
			// Each channel drops 0.5 per second, so full white reaches black in about 2 seconds.
			col.r -= Time.deltaTime * 0.5f;
			col.g -= Time.deltaTime * 0.5f;
			col.b -= Time.deltaTime * 0.5f;

			if (col.r < 0) {
				col.r = 0;
			}
			if (col.g < 0) {
				col.g = 0;
			}
			if (col.b < 0) {
				col.b = 0;
			}

			m_material[i].color = col;

			// Returns true only when every collected material is fully black; with no materials it
			// returns true at once.
			if( col.r == 0 && col.g == 0 && col.b == 0 ) {
				continue;
			}
			isFinish = false;
		}

		return isFinish;
	}

	private void OnDestroy() {
		for( int i = 0; i < m_material.Count; ++i ) {
			Destroy( m_material[i] );
		}
	}

	/// <summary>
	/// 다시 재 환생 되었을때 PNG 컬러를 복구 시킨다.
	/// </summary>
	public void Init_BlackSeed() {
		for( int i = 0; i < m_material.Count; ++i ) {
			m_material[i].color = Color.white;
		}
	}

	/// <summary>
	/// 시간에 따른 사이즈의 보외하여 교체한다.
	/// </summary>
	public void Update_size() {

		if (m_collectsavedata == null)
			return;

		if( false == m_collectsavedata.isBlackSeed ) {
			// Called every frame while fully grown, which reopens the flash each frame after its
			// first creation.
			if( m_collectsavedata.isMaxGrow ) {
				PlayGrowFlashEffect ();
			}
		}

		m_scaleTarget.Update ();

		// 실제 스케일 재조절
		if( m_scaleTarget.getValue != transform.localScale.x ) {
			Vector3 scale = transform.localScale;
			scale.x = m_scaleTarget.getValue;
			scale.y = m_scaleTarget.getValue;
			scale.z = m_scaleTarget.getValue;
			transform.localScale = scale;
		}

		// glowFlashEffect 사이즈 재조절
		if (null != glowFlashEffect && glowFlashEffect.isOpen) {
			glowFlashEffect.SetSize( transform.localScale.x );
		}
	}

	/// <summary>
	/// 햇빛 이펙트 연출시 되었을때 사이즈 재조절하는 함수.
	/// 높이려고 하는 사이즈를 미리 세팅시켜 놓는다.
	/// </summary>
	public void SunshineUpdate() {
		if (m_collectsavedata == null) {
			return;
		}

		// Only sets the goal; Update_size then eases toward it at the speed set in Init_scale.
		m_scaleTarget.SetTarget( m_collectsavedata.GetScale() );
	}

	/// <summary>
	/// 씨앗 Entity의 초기화 부분.
	/// </summary>
	/// <param name="_slot">Slot.</param>
	/// <param name="_collectsavedata">Collectsavedata.</param>
	public void Init(RoomStageSlot _slot, CollectSaveData _collectsavedata) {
		m_roomStageSlot 	= _slot;
		m_collectsavedata 	= _collectsavedata;

		Init_scale ();
	}

	/// <summary>
	/// 사이즈 초기화.
	/// </summary>
	public void Init_scale() {
		
		// Value and target are set equal so no easing runs; the scale snaps. Requires save data to
		// be non-null.
		float scale = m_collectsavedata.GetScale();
		m_scaleTarget.SetValue(scale);
		m_scaleTarget.SetTarget( scale );
		m_scaleTarget.SetSpeed( 0.5f );
		transform.localScale = new Vector3 (scale, scale, scale);
	}

	/// <summary>
	/// 연출들.
	/// </summary>
	public virtual void Touch() {

		if (null == m_collectsavedata) {
			return;
		}

		// The host dark creature cannot be collected: a tap clears the flag and hides it.
		if (0 == m_collectsavedata.tableIdx) {
			// 0번은 흑씨앗은 못먹게 한다.
			// 흑씨앗 연출.
			m_roomStageSlot.TouchEffect_blackseed (GetBipDummyPos ());
			m_collectsavedata.isBlackSeed = false;
			gameObject.SetActive (false);
			SoundMgr.Instance.PlayEffectSound( "sound/town_blackseed" );
			return;
		}

		// 흑씨앗이면 다시 일반 씨앗으로 크기를 줄이고 일반 씨앗 상태로 전환.
		if( m_collectsavedata.isBlackSeed == true ) {
			// 흑씨앗 연출.
			m_roomStageSlot.TouchEffect_blackseed (GetBipDummyPos ());

			// A darkened creature is reset to level 1, its scale and colours restored, and it
			// returns to idle instead of giving a reward.
			m_collectsavedata.growLevel = 1;
			m_collectsavedata.isBlackSeed = false;
			Init_scale ();
			Init_BlackSeed ();
			fsmClass.SetState (eFSM_STATE.idle);

			// sound
			SoundMgr.Instance.PlayEffectSound( "sound/town_blackseed" );
			return;
		}

		// 최대 레벨이 되었고 흑씨앗이 아닐때.
		if( m_collectsavedata.isMaxGrow == true ) {

			// Rewards go only to fully grown, non-dark creatures; a tap on anything else does
			// nothing.
			EntityRewardRecord rewardRecord = m_collectsavedata.getEntityRecord.GetRandomRewardRecord ();
			if (null == rewardRecord) {
				Debug.LogError ("RoomEntity::Touch()[null == _rewardRecord ]");
				return;
			}

			switch (rewardRecord.rewardType) {
			case eENTITY_REWARD_TYPE.seed:
				{
					XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed (rewardRecord.rewardCount);
					MonoSingletonBase<UIPanelMgr>.instance.OpenRewardPanel (eENTITY_REWARD_TYPE.seed, gameObject, rewardRecord.rewardCount);
				}
				break;

			case eENTITY_REWARD_TYPE.find:
				{
					XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_find (rewardRecord.rewardCount);
					MonoSingletonBase<UIPanelMgr>.instance.OpenRewardPanel (eENTITY_REWARD_TYPE.find, gameObject, rewardRecord.rewardCount);
				}
				break;

			case eENTITY_REWARD_TYPE.trap:
				{
					XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_trap (rewardRecord.rewardCount);
					MonoSingletonBase<UIPanelMgr>.instance.OpenRewardPanel (eENTITY_REWARD_TYPE.trap, gameObject, rewardRecord.rewardCount);
				}
				break;
			case eENTITY_REWARD_TYPE.time:
				{
					XcSingleton<GameInfoMgr>.Instance.gameData.AddSkill_time (rewardRecord.rewardCount);
					MonoSingletonBase<UIPanelMgr>.instance.OpenRewardPanel (eENTITY_REWARD_TYPE.time, gameObject, rewardRecord.rewardCount);
				}
				break;
			}


			// Growth restarts at level 1 after every reward, and both save sets are flagged to be
			// written.
			m_collectsavedata.growLevel = 1;
			// 보상을 얻었을때.
			m_roomStageSlot.TouchEffect( GetBipDummyPos() );
			fsmClass.SetState (eFSM_STATE.idle);

			if (null != glowFlashEffect) {
				glowFlashEffect.Close ();
			}

			Init_scale ();

			// sound
			SoundMgr.Instance.PlayEffectSound( "sound/town_touch" );
			// Save
			XcSingleton<GameInfoMgr>.Instance.gameData.isNeedSave = true;
			XcSingleton<GameInfoMgr>.Instance.collectData.isNeedSave = true;
			return;
		}

		
	}

	/// <summary>
	/// MonoBehavior 의 Awake에서 호출해주는 씨앗 씬들의.
	/// 각 사용 상태들을 초기화 하는곳.
	/// </summary>
	public virtual void AwakeLogic() {
		fsmClass.AddFsm (new SeedState_idle (this));
		fsmClass.AddFsm (new SeedState_spawn (this));
		fsmClass.AddFsm (new SeedState_run (this));
		fsmClass.AddFsm (new SeedState_black (this));
		fsmClass.AddFsm (new SeedState_ComeBack (this));


		// 터치시 Begin 상태로 넣어준다.
		Collider col = gameObject.GetComponentInChildren<Collider>();
		if( null != col ) {
			RoomEntityCollier tc = col.gameObject.AddComponent<RoomEntityCollier>();
			tc.roomEntity = this;
		}

		// block seed 에게 충돌시 Block Seed 상태로 넣어준다.
		RoomBlackSeedCollier blackCol = gameObject.GetComponentInChildren<RoomBlackSeedCollier>();
		if( null != blackCol ) {
			blackCol.roomEntity = this;
		}

		// Animation은 gameObject 하위에 있다.
		m_animation = gameObject.GetComponentInChildren<Animation>();

		// The mover is created here, so SetMove and the state updates fail if Awake has not run.
		m_mover = new RoomEntityMover (this);
	}

	/// <summary>
	/// MonoBehavior의 Update 함수에서 호출된다.
	/// </summary>
	public virtual void UpdateLogic() {

		if (null != fsmClass) {
			fsmClass.Update ();
		}

		if (null != m_mover) {
			m_mover.Update ();
		}
	}

	/// <summary>
	/// 상태값변경.
	/// </summary>
	public enum eFSM_STATE {
		spawn,
		idle,
		run,
		black,
		come_back
	}

	private void Awake() {
		AwakeLogic ();
	}

	// Update is called once per frame
	private void Update () {
		UpdateLogic ();
	}

}
