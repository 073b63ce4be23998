/*
 * Main play-screen dialog, reached through the static instance set in Awake, which the pause and
 * result dialogs call back into. It runs the curtain animations, the tap markers, the time-over
 * warning, and the ice, light and poison trap overlays. It also owns the sub dialogs it hides at
 * startup. One looping trap sound and one looping danger sound are kept in fields, so starting
 * either stops the earlier one. Each frame, Update refreshes the wave label and routes the Escape
 * key to whichever dialog is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayDlg : UIBaseDlg
{
	/// <summary>
	/// Assigned in Awake. Other components reach the play screen only through this field, so it is
	/// unset until this dialog wakes.
	/// </summary>
	public static UIPlayDlg instance;

    public Camera               uiCamera;
    public GameObject           touchImg;
    public GameObject           notouchImg;
    public Button               btnPause;
	public UIPlayTimer          playTimer;
    public UISkillSlotDlg       skillSlotDlg;
    public UIPlayMisstionList   misstionList;
    public UILightAction[]      lightAction;
    public UIPoisonAction[]     poisonAction;
    public UIIceAction[]        iceAction;
    public Animation[]          curtain;
    public Text     textShowCurStage;
    public UIPauseDlg           pauseDlg;
    public UIResultDlg          resultDlg;
    public UIReadyDlg           readyDlg;
	public UITimeGauage			timegauage;
    public GameObject[]         activeList;
    public Animation            timeOverWarning;
    public UIEventResultDlg     eventResultDlg;
    public UIInappDlg           inappDlg;
	public UIReadyCount			readyCount_ice;
	public UIReadyCount			readyCount_poison;
    public UIReadyCount         readyCount_light;
    public UIReadyCount         readyCount_heart;

    /// <summary>
    /// Shared by all three trap types. Opening any trap stops the earlier loop and stores the new
    /// one. Closing any type stops it, whichever type started it.
    /// </summary>
    protected Sound m_trapSound = null;

    protected Sound m_dangerSound = null;

    /// <summary>
    /// Last wave index written to the label. Because it starts at 0, the label is first written
    /// once the wave index becomes nonzero.
    /// </summary>
    int m_curStageIndex = 0;
    
    public void StopTrap()
    {
        if(null == m_trapSound)
        {
            return;
        }
        m_trapSound.Stop();
    }
    public void CloseTimeOverWaring()
    {
        if (null == timeOverWarning)
            return;
        timeOverWarning.gameObject.SetActive(false);
        StopDangerSound();
    }

    public void StopDangerSound()
    {
        if(m_dangerSound != null)
        {
            m_dangerSound.Stop();
        }
    }

    /// <summary>
    /// The earlier danger loop is stopped before the new one is stored, so repeated calls replace
    /// it rather than stacking.
    /// </summary>
    public void OpenTimeOver()
    {
        timeOverWarning.gameObject.SetActive( true );
        timeOverWarning.Play("danger_fx01");
        
        if (m_dangerSound != null)
        {
            m_dangerSound.Stop();
        }

        m_dangerSound = SoundMgr.Instance.PlayEffectSound( "Sound/play_danger", true );
    }
    
    /// <summary>
    /// Plays the end clip on the still-active warning and stops the loop. Hiding the warning is
    /// left to CloseTimeOverWaring.
    /// </summary>
    public void OpenTimeOverEnd()
    {
        timeOverWarning.gameObject.SetActive( true );
        timeOverWarning.Play("danger_end");
        StopDangerSound();
    }



	/// <summary>
	/// The curtain clips are "out" to open, "in" to close and "idle" to rest. IsCurtainAniStop is
	/// true only when no curtain is playing, and also for an empty array.
	/// </summary>
	public void OpenCurtain()
	{
		for (int i = 0; i < curtain.Length; ++i)
		{
			curtain[i].Play("out");
		}
	}
	public bool IsCurtainAniStop()
	{
		for (int i = 0; i < curtain.Length; ++i)
		{
			if (true == curtain[i].isPlaying)
				return false;
		}
		return true;
	}
	public void IdleCurtain()
	{
		for (int i = 0; i < curtain.Length; ++i)
		{
			curtain[i].Play("idle");
		}
	}
	public void CloseCurtain()
	{
		for (int i = 0; i < curtain.Length; ++i)
		{
			curtain[i].Play("in");
		}
	}

    public void ShowSelectTime( bool _show )
    {
        if (null == touchImg)
            return;
        touchImg.SetActive( _show );
    }
    /// <summary>
    /// The off/on pair takes the marker through a deactivate and reactivate cycle even if it was
    /// already shown. z is set to 0 before the marker is placed at the given point.
    /// </summary>
    public void SetSelectTime( Vector3 _pos )
    {
        if (null == touchImg)
            return;
        ShowSelectTime( false );
        ShowSelectTime( true );
        _pos.z = 0;
        touchImg.transform.position = _pos;
    }
    public void ShowNoSelectTime( bool _show )
    {
        if (null == notouchImg)
            return;
        notouchImg.SetActive( _show );
    }
    public void SetNoSelectTime(Vector3 _pos)
    {
        if (null == notouchImg)
            return;
        ShowNoSelectTime(false);
        ShowNoSelectTime(true);
        _pos.z = 0;
        notouchImg.transform.position = _pos;
    }

    void OnClick_pause()
    {
        UIPlayDlg.instance.pauseDlg.Open();
    }

    public bool IsIceAction()
    {
        for( int i = 0; i < iceAction.Length; ++i )
        {
            if (true == iceAction[i].isOpen)
                return true;
        }
        return false;
    }
    public bool IsLightAction()
    {
        for( int i = 0; i < lightAction.Length; ++i )
        {
            if (true == lightAction[i].isOpen)
                return true;
        }
        return false;
    }
    public bool IsPoisonAction()
    {
        for( int i = 0; i < poisonAction.Length; ++i )
        {
            if (true == poisonAction[i].isOpen)
                return true;
        }
        return false;
    }

    public void CloseIceAction()
    {
        for( int i = 0; i < iceAction.Length; ++i )
        {
            iceAction[i].Close();
        }
        if(null != m_trapSound)
            m_trapSound.Stop();
    }
    public void CloseLightAction()
    {
        for (int i = 0; i < lightAction.Length; ++i)
        {
            lightAction[i].Close();
        }
        if (null != m_trapSound)
            m_trapSound.Stop();
    }
    public void ClosePoisonAction()
    {
        for (int i = 0; i < poisonAction.Length; ++i)
        {
            poisonAction[i].Close();
        }
        if (null != m_trapSound)
            m_trapSound.Stop();
    }
    
    /// <summary>
    /// Indices at or past the array end are ignored. Any open ice overlay is closed first, so at
    /// most one is shown, and then the looping trap sound starts.
    /// </summary>
    public void OpenIceAction( int _index )
    {
        if (_index >= iceAction.Length)
            return;
        CloseIceAction();
        iceAction[_index].Open();
        if (null != m_trapSound)
        {
            m_trapSound.Stop();
        }
        m_trapSound = SoundMgr.Instance.PlayEffectSound("sound/play_trap", true);
    }
    /// <summary>
    /// Unlike the other two trap types, the chosen light overlay is not opened here; only its smoke
    /// image is turned on.
    /// </summary>
    public void OpenLightAction(int _index)
    {
        if (_index >= lightAction.Length)
            return;
        CloseLightAction();
        // 활성화 시키면서 연기 가려주게
        lightAction[_index].SetImgSmog(true);
        if (null != m_trapSound)
        {
            m_trapSound.Stop();
        }
        m_trapSound = SoundMgr.Instance.PlayEffectSound("sound/play_trap", true);
    }
    public void OpenPoisonAction(int _index)
    {
        if (_index >= poisonAction.Length)
            return;
        ClosePoisonAction();
        poisonAction[_index].Open();
        if (null != m_trapSound)
        {
            m_trapSound.Stop();
        }
        m_trapSound = SoundMgr.Instance.PlayEffectSound("sound/play_trap", true);
    }

    /// <summary>
    /// Sets the singleton first and then resets the screen. Markers and trap overlays are hidden,
    /// activeList objects shown, the time-over warning hidden, and every sub dialog and ready
    /// counter closed so they start inactive.
    /// </summary>
    void Awake()
    {
		instance = this;

        GameBaseMgr.Instance.CheckLoad();

        if (null != btnPause)
        {
            btnPause.onClick.AddListener(OnClick_pause);
            btnPause.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
        
        ShowSelectTime( false );
        ShowNoSelectTime( false );
        
        skillSlotDlg.Open();

        for (int i = 0; i < lightAction.Length; ++i)
        {
            lightAction[i].Close();
        }
        for (int i = 0; i < poisonAction.Length; ++i)
        {
            poisonAction[i].Close();
        }
        for (int i = 0; i < iceAction.Length; ++i)
        {
            iceAction[i].Close();
        }

        for(int i = 0; i < activeList.Length; ++i )
        {
            activeList[i].SetActive( true );
        }

        if( null != timeOverWarning )
            timeOverWarning.gameObject.SetActive( false );

        
        pauseDlg.Close();
        resultDlg.Close();
        readyDlg.Close();
        eventResultDlg.Close();
        inappDlg.Close();

        readyCount_heart.Close();
        readyCount_ice.Close();
        readyCount_light.Close();
        readyCount_poison.Close();

    }

    // Use this for initialization
    void Start()
    {
		// Opens the curtain and resets the time gauge. The play timer is shown only for maps that
		// use time. Tutorial maps run the tutorial check and hide the pause button.
		OpenCurtain();

		timegauage.ResetData();

        if (null != GameBaseMgr.Instance.getMapRecord)
        {
            playTimer.gameObject.SetActive(GameBaseMgr.Instance.getMapRecord.useTime);
            if (GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.tutorial)
            {
                UITutorialPopupDlg.Checking(transform, UITutorialPopupDlg.eSTATE.PLAY);
            }
        }


        if (null != btnPause && null != GameBaseMgr.Instance.getMapRecord && GameBaseMgr.Instance.getMapRecord.type_kind == eMAP_KIND.tutorial)
            btnPause.gameObject.SetActive(false);
    }
    void Update()
    {
        // Rewrites the label only when the wave index changes; for example, wave 2 of 5 shows
        // "2/5".
        if (m_curStageIndex != GameBaseMgr.Instance.stageWaveIndex)
        {
            m_curStageIndex = GameBaseMgr.Instance.stageWaveIndex;
            textShowCurStage.text = string.Format("{0}/{1}", m_curStageIndex, GameBaseMgr.Instance.totalStageWaveIndex);
        }

        ExitUpdate();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if( null ==  MonoSingletonBase<UITutorialPopupDlg>.instance )
        {
            if (eventResultDlg.isOpen )
                return;

            if( resultDlg.isOpen)
                return;


        }
    }


    /// <summary>
    /// Handles Escape in priority order. It is ignored while the ready dialog is open. It sends the
    /// result or event result dialog to the main menu. Otherwise it opens or closes the pause
    /// dialog, and those requests still go through the pause dialog's state check, so a press
    /// during its transition does nothing.
    /// </summary>
    public void ExitUpdate()
    {
        if (false == Input.GetKeyDown(KeyCode.Escape))
            return;

        if (readyDlg.isOpen )
            return;

        if (resultDlg.isOpen)
        {
            resultDlg.OnClick_menu();
            return;
        }
        if( eventResultDlg.isOpen )
        {
            eventResultDlg.OnClick_menu();
            return;
        }


        if ( false == pauseDlg.isOpen )
        {
            pauseDlg.Open();
            return;
        }
        if (pauseDlg.isOpen )
        {
            pauseDlg.OnClick_Close();
            return;
        }
    }
}
