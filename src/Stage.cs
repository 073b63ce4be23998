using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs in the editor too, so Find and Update also run outside play mode.
/// </summary>
[ExecuteInEditMode]
public class Stage : MonoBehaviour {
	public StageSlot[] rightSlotList;
	public StageSlot[] monsterSlotList;
	public Animation ani;

	private bool m_isInit = true;

	public bool IsEndAni() {
		if (null == ani) {
			return true;
		}

		return ani.isPlaying == false;
	}

	/// <summary>
	/// Ani에 end 이벤트를 붙혀 놓았기때문에. 위쪽으로
	/// 올라가서 아래로 떨어질때 이 함수가 호출됩니다.
	/// </summary>
	public void CloseAni() {
		if (null == ani) {
			return;
		}

		ani.Play ("stage_end");
	}

	public void Find() {
		//---------------------------------------------------------------------------------
		// Stage
		StageSlot[] arrSlot = gameObject.GetComponentsInChildren<StageSlot> ();

		List<StageSlot> monsterList = new List<StageSlot>();
		List<StageSlot> rightList = new List<StageSlot>();

		for (int i = 0; i < arrSlot.Length; ++i) {

			StageSlot slot = arrSlot [i];
			if (null == slot) {
				Debug.LogError ("Stage::Find()[null ==_slot]");
				continue;
			}

			// Slots not marked as find targets are treated as monsters.
			if (slot.isFindEntity == false) {
				monsterList.Add (slot);
				continue;
			}

			rightList.Add (slot);
		}

		rightSlotList = new StageSlot[rightList.Count];

		for (int i = 0; i < rightList.Count; ++i) {
			rightSlotList [i] = rightList [i];
		}

		monsterSlotList = new StageSlot[monsterList.Count];
		for (int i = 0; i < monsterList.Count; ++i) {
			monsterSlotList [i] = monsterList [i];
		}

		if (null == ani) {
			ani = gameObject.GetComponentInChildren<Animation>();
		}


		//--------------------------------------------------------------------------------
		// Stage User

		// 초기화
		StageEntityMover[] moverList = gameObject.GetComponentsInChildren<StageEntityMover>();
		// Existing movers and colliders are destroyed before EditFind, so repeated Find calls do
		// not stack components.
		for (int i = 0; i < moverList.Length; ++i) {
			
			DestroyImmediate (moverList [i]);
		}
		
		StageSlotCollider[] colliderList = gameObject.GetComponentsInChildren<StageSlotCollider>();
		for (int i = 0; i < colliderList.Length; ++i) {
			DestroyImmediate (colliderList [i]);
		}
		
		for (int i = 0; i < rightList.Count; ++i) {
			rightSlotList[i].EditFind();
		}

		for (int i = 0; i < monsterList.Count; ++i) {
			monsterSlotList[i].EditFind();
		}
	}

	/// <summary>
	/// 스테이지 슬롯 및, 신규 보스 나왔을때 한꺼번에 연출되는 부분
	/// </summary>
	public void Open() {

		gameObject.SetActive(true);

		Find ();


		// Needs at least four slots, though fewer than four distinct levels still yields fewer
		// picks.
		if (rightSlotList.Length < 4) {
			Debug.LogError ("rightSlotList count < 4");
			return;
		}

		// Normal과 같은 레벨 슬롯 중에 4개를 선별하여서 도장깨기에 뿌려줍니다.
		//---------------------------------------------------------------
		// 모든 슬롯 번호
		List<int> defaultIndexList = new List<int> ();
		for (int i = 0; i < rightSlotList.Length; ++i) {
			defaultIndexList.Add( i );
		}

		// 최종 씨앗 레벨들.
		List<int> typeList = new List<int>();
		List<int> indexList = new List<int>();
		while( 0 < defaultIndexList.Count ) {
			if (indexList.Count >= 4) {
				break;
			}
			int rndidx = Random.Range( 0, defaultIndexList.Count );
			
			// 씨앗 slot 번호
			int slotIndex = defaultIndexList [rndidx];
			
			// 씨앗 레벨
			int levelType = rightSlotList[slotIndex].rightType;
			// A slot whose level is already picked is discarded, so up to four slots with
			// different levels are chosen.
			if( typeList.Contains( levelType ) ) {
				defaultIndexList.RemoveAt( rndidx );
				continue;
			}
			
			indexList.Add( slotIndex );
			defaultIndexList.RemoveAt( rndidx );
			typeList.Add( levelType );
		}
		//---------------------------------------------------------------

		MonoSingletonBase<GameLogicMgr>.instance.waveRightList.Clear ();
		for (int i = 0; i < rightSlotList.Length; ++i) {
			if (indexList.Contains (i)) {
				MonoSingletonBase<GameLogicMgr>.instance.waveRightList.Add( rightSlotList[i] );
				rightSlotList[i].Open();
			} else {
				rightSlotList[i].Close();
			}
		}

		UIPlayDlg.instance.misstionList.Open ( MonoSingletonBase<GameLogicMgr>.instance.getWaveIdx );

		// Clearing this makes Update wait for the start animation, then spawn the wave.
		m_isInit = false;

		if (null != ani) {
			ani.Play( "stage_start" );
		}
	}

	/// <summary>
	/// 클로즈 연출.
	/// </summary>
	public void Close() {
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	private void Update () {

		if (null == MonoSingletonBase<GameLogicMgr>.instance) {
			return;
		}

		if (false == m_isInit) {

			// With no Animation the wave is created at once, as IsEndAni treats it as finished.
			if (IsEndAni ()) {
				// 본 웨이브에 나오는 씨앗들 메쉬 연출.
				for (int i = 0; i < MonoSingletonBase<GameLogicMgr>.instance.waveRightList.Count; ++i) {
					MonoSingletonBase<GameLogicMgr>.instance.waveRightList[i].Create();
				}

				// 본 웨이브에 나오는 몬스터
				for (int i = 0; i < monsterSlotList.Length; ++i) {
					monsterSlotList [i].Open ();
					monsterSlotList [i].Create ();
				}

				m_isInit = true;
			}
		}
	}
}
