/*
 * Runs one play session as a singleton, with a state machine for game flow and eased camera
 * targets for input. Awake picks which logic states to register from startGameLogicType, and Start
 * enters that state. Each frame the state machine ticks first, and then UpdateCamera moves three
 * TargetValue objects (zoom, yaw, height) toward their targets. It writes them to the camera's
 * orthographic size and to the rotation and position of cameraParent. The input methods change
 * only the targets. For each wave, ResetWaveData loads the wave's select record and resets the
 * clock, and UpdateSuccStar compares playTime with the record's star threshold.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameLogicMgr : MonoSingletonBase<GameLogicMgr>
{
	public Transform cameraParent;	//컨트롤러 
	public Camera playCamera;

	public bool isSuccess = false;
	
	public float zoom_start = 0;

	public GameObject click_succ_effect;

	public eGAME_LOGIC startGameLogicType;

	/// <summary>
	/// Only stored and read through SetPause and isPause; nothing in this class checks it.
	/// </summary>
	bool m_isPause = false;

	#region Wave

	int m_star = 0;

	int m_waveIndx = 0;
	public float maxPlayTime = 0;
	public float playTime = 0;

	#endregion Wave

	/// <summary>
	/// Copied from Define when the object is created. Only SetTargetCameraZoom clamps to these
	/// limits; SetCameraTargetZoom and SetCameraZoom do not.
	/// </summary>
	private float zoom_min = Define.zoom_min;
	private float zoom_max = Define.zoom_max;

	public float zoom_play = 10;
	public float zoom_speed = 1f;

	/// <summary>
	/// Height limits for cameraParent, applied by SetCameraMove and SetMove.
	/// </summary>
	public float move_y_min=-10;
	public float move_y_max=10;

	public float rotspeed = 150f;
	public float movespeed = 50f;

	/// <summary>
	/// Zoom feeds orthographicSize, X is the yaw in degrees around the world Y axis, and MoveY is
	/// the height of cameraParent.
	/// </summary>
	public TargetValue m_targetZoom = new TargetValue();
	public TargetValue m_targetX = new TargetValue();
	public TargetValue m_targetMoveY = new TargetValue();

	FsmClass<eGAME_LOGIC> m_logicMgr = new FsmClass<eGAME_LOGIC>();

	public SelectRecord curSelectRecord;

	public StageSlot currentStageSlot;

	public List<SelectDataRecord> curSelectDataList = new List<SelectDataRecord>();

	#region 정답여부

	/// <summary>
	/// Set true by ResetWaveData and cleared once playTime passes the star threshold. It stays
	/// false until the next wave reset.
	/// </summary>
	bool m_isStarEnable = true;

	public bool IsFindEnable(StageSlot _slot)
	{
		// With no record loaded, no slot can be found. In onebyone mode only currentStageSlot is
		// accepted; in any other mode every slot passes.
		if (null == curSelectRecord)
		{
			return false;
		}

		if (eFIND_TYPE.onebyone == curSelectRecord.find_type)
		{
			if (currentStageSlot != _slot)
			{
				return false;
			}
		}



		return true;
	}

	#endregion 정답여부

	public int getStar
	{
		get
		{
			return m_star;
		}
	}

	#region 표창장 게임

	public void SetClickSuccEffect(Vector3 _pos)
	{
		if (null == click_succ_effect)
		{
			return;
		}
		// Turning the object off and then on runs Unity's disable and enable callbacks again, even
		// if it was already active, so the effect replays at the new position.
		click_succ_effect.transform.position = _pos;
		click_succ_effect.SetActive(false);
		click_succ_effect.SetActive(true);
	}

	#endregion 표창장 게임

	public void SetStar(int _star)
	{
		m_star = _star;
	}

	public List<StageSlot> waveRightList = new List<StageSlot>();

	public bool IsWaveSucc()
	{
		// True only when every slot is marked found; an empty list counts as success.
		for (int i = 0 ; i < waveRightList.Count ; i++)
		{
			if (false == waveRightList[i].isFinded)
			{
				return false;
			}
		}

		return true;
	}

	public int getWaveIdx
	{
		get
		{
			return m_waveIndx;
		}
	}

	public void SetWaveIdx(int _idx)
	{
		m_waveIndx = _idx;
	}

	public void ResetWaveData()
	{
		playTime = 0;
		m_isStarEnable = true;
		// Reads the record for the current wave index, so SetWaveIdx must be called before this.
		curSelectRecord = GameBaseMgr.Instance.getMapRecord.GetSelectRecord(getWaveIdx);
		maxPlayTime = curSelectRecord.playtime;

		// Destroys the icon objects of the previous wave's entries before the list is cleared. The
		// entries are the same objects as in the record's list; only the list container is
		// separate.
		for (int i = 0 ; i < curSelectDataList.Count ; ++i)
		{
			var t_data = curSelectDataList[i];
			
			if (null == t_data)
			{
				continue;
			}
			
			if (null == t_data.icon)
			{
				continue;
			}
			GameObject.Destroy(t_data.icon);
		}

		curSelectDataList.Clear();
		for (int i = 0 ; i < curSelectRecord.selectDataList.Count ; i++)
		{
			curSelectDataList.Add(curSelectRecord.selectDataList[i]);
		}
		
		UIPlayDlg.instance.playTimer.Reset();
	}

	public void UpdateSuccStar()
	{
		if (false == m_isStarEnable)
		{
			return;
		}

		// Example: maxPlayTime 60 and star_percent 0.5 give a 30-second limit. Once playTime goes
		// past 30, the star is lost for this wave.
		float t_star3Sec = maxPlayTime * curSelectRecord.star_percent;

		if (t_star3Sec < playTime)
		{
			m_isStarEnable = false;
		}


		// The countdown shows only on non-event maps while the star can still be won. It opens
		// when 1.5 < left <= 4; for example, 3.7 seconds left opens it with 3 after truncation. It
		// closes again once more than 4 seconds are left.
		if (GameBaseMgr.Instance.getMapRecord.type_kind != eMAP_KIND.event_stage && m_isStarEnable)
		{
			if (false == UIPlayDlg.instance.readyCount_heart.isOpen)
			{
				float t_leftTime = t_star3Sec - playTime;
				if (t_leftTime > 1.5f && t_leftTime <= 4)
				{
					UIPlayDlg.instance.readyCount_heart.Open((int)t_leftTime);
				}
			}
			else
			{
				float t_leftTime = t_star3Sec - playTime;
				if (t_leftTime > 4f)
				{
					UIPlayDlg.instance.readyCount_heart.Close();
				}
			}
		}
	}

	public bool IsSuccStar()
	{
		return m_isStarEnable;
	}

	public void SetPause(bool _isPause)
	{
		m_isPause = _isPause;
	}

	public bool isPause
	{
		get
		{
			return m_isPause;
		}
	}

	public FsmClass<eGAME_LOGIC> getLogicMgr
	{
		get
		{
			return m_logicMgr;
		}
	}

    public void SetCameraMove(float _x, float _y)
    {
		// Ice blocks camera input completely, and poison reverses the vertical direction.
		if (null != UIPlayDlg.instance)
		{
			if (UIPlayDlg.instance.IsIceAction())
			{
				return;
			}

			if (UIPlayDlg.instance.IsPoisonAction())
			{
				_y = -_y;
			}
		}

		// The delta is added to the target, not to the current value, so repeated drags build up
		// before the camera catches up. Example: target 8 plus 5 gives 13, which is clamped to
		// move_y_max (10).
		float t_y = m_targetMoveY.getTarget + _y;

		if (t_y >= move_y_max)
			t_y = move_y_max;
		if (t_y <= move_y_min)
			t_y = move_y_min;

        m_targetMoveY.SetSpeed(1000000);
        m_targetX.SetSpeed(1000000);
        m_targetMoveY.SetTarget(t_y);
    }

    public void Reset()
    {
        m_targetX.SetTarget(0);
        // Wraps the current yaw with C#'s sign-keeping %, so easing back to 0 does not spin
        // through whole turns. For example, 725 becomes 5 and -370 becomes -10.
        m_targetX.SetValue(m_targetX.getValue % 360);
        m_targetMoveY.SetTarget(0);
        m_targetMoveY.SetTarget(0);
    }

    //블럭 좌우 회전에 사용
    public void SetCameraRot(float _rot_x, float _rot_y)
    {
		// Follows the same ice and poison rules as SetCameraMove, except that poison reverses the
		// horizontal direction.
		if (null != UIPlayDlg.instance)
		{
			if (UIPlayDlg.instance.IsIceAction())
			{
				return;
			}

			if (UIPlayDlg.instance.IsPoisonAction())
			{
				_rot_x = -_rot_x;
			}
		}
        //set speed는 SetCameraMove랑 동일
        m_targetMoveY.SetSpeed(1000000);
        m_targetX.SetSpeed(1000000);
        // The yaw target has no bounds and builds up across calls; Reset wraps it back into a
        // single turn.
        float rot_x = m_targetX.getTarget + _rot_x;

		m_targetX.SetTarget(rot_x);
    }

	public bool IsEndMove()
	{
		// Checks only height and yaw; zoom can still be easing when this returns true.
		if (m_targetMoveY.isMoveing)
		{
			return false;
		}
		
		if (m_targetX.isMoveing)
		{
			return false;
		}

		return true;
	}


    public void SetRot(float _rot)
    {
        // Sets an absolute yaw target, unlike the relative SetCameraRot.
        m_targetX.SetSpeed(1000000);
        m_targetX.SetTarget(_rot);
    }

    public void SetMove(float _targetY)
    {
		// Sets an absolute height target, clamped to the same bounds as SetCameraMove.
		if (_targetY >= move_y_max)
			_targetY = move_y_max;
		if (_targetY <= move_y_min)
			_targetY = move_y_min;

        m_targetMoveY.SetSpeed(1000000);
        m_targetMoveY.SetTarget(_targetY);
    }

    public void SetTargetCameraZoom(float _zoom)
    {
        // A relative change, clamped afterwards. If the target is already at zoom_max, any
        // positive delta leaves it there.
        m_targetZoom.SetTarget(m_targetZoom.getTarget + _zoom);
        if (m_targetZoom.getTarget <= zoom_min)
            m_targetZoom.SetTarget(zoom_min);
        if (m_targetZoom.getTarget >= zoom_max)
            m_targetZoom.SetTarget(zoom_max);
    }

    public void SetCameraTargetZoom(float _zoom)
    {
        // An absolute target with no clamping, eased toward by UpdateCamera.
        m_targetZoom.SetTarget(_zoom);
    }

    public void SetCameraZoom(float _zoom)
    {
        // Setting both the value and the target snaps the zoom with no easing, and the size is
        // applied right away instead of on the next frame.
        m_targetZoom.SetValue(_zoom);
        m_targetZoom.SetTarget(_zoom);
        playCamera.orthographicSize = m_targetZoom.getValue;
    }
    #region MonoBehavior

    public override void Awake()
    {
		base.Awake();
        // The zoom starts at Define.zoom_init with no easing. The speed set here is set again
        // every frame in UpdateCamera.
        m_targetZoom.SetValue(Define.zoom_init);
        m_targetZoom.SetTarget(Define.zoom_init);
        m_targetZoom.SetSpeed(zoom_speed);

		if (null != click_succ_effect)
		{
			click_succ_effect.SetActive(false);
		}

		// Room scenes register only the room states; every other start type registers the
		// play-flow states. Start then switches to startGameLogicType.
		if (startGameLogicType == eGAME_LOGIC.room_ready)
		{
			m_logicMgr.AddFsm(new GameLogicRoom());
			m_logicMgr.AddFsm(new GameLogicRoom_Ready());
		}
		else
		{
			m_logicMgr.AddFsm(new GameLogicReady());
			m_logicMgr.AddFsm(new GameLogicPlay());
			m_logicMgr.AddFsm(new GameLogicWave());
			m_logicMgr.AddFsm(new GameLogicResult());
			m_logicMgr.AddFsm(new GameLogicEventChange());
		}
    }

    void Start()
    {
		m_logicMgr.SetState(startGameLogicType);

		// A saved "graphic" value of 1 turns off bloom on the main camera. The default of 0 leaves
		// it on.
		if (1 == PlayerPrefs.GetInt("graphic", 0))
		{

			if (null != Camera.main)
			{
				UnityStandardAssets.ImageEffects.BloomOptimized t_bloom = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
				if (null != t_bloom)
				{
					t_bloom.enabled = false;
				}
			}
		}
    }



    void Update()
    {
        // Logic runs before the camera, so targets changed by a state this frame are applied in
        // the same frame.
        m_logicMgr.Update();
		UpdateCamera();
    }
	#endregion MonoBehavior

	void UpdateCamera()
	{
		if (null == cameraParent)
		{
			return;
		}

		if (null == playCamera)
		{
			return;
		}



		// Setting the speed again each frame lets changes to zoom_speed take effect while playing.
		m_targetZoom.SetSpeed(zoom_speed);
		m_targetZoom.Update();
		m_targetX.Update();
		m_targetMoveY.Update();



		Quaternion rot = Quaternion.Euler(0, m_targetX.getValue, 0);
		playCamera.orthographicSize = m_targetZoom.getValue;
		cameraParent.rotation = rot;
		// The parent moves only on Y and turns only around Y; X and Z stay at 0.
		cameraParent.position = new Vector3(0, m_targetMoveY.getValue, 0);
	}
}
