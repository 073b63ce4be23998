/*
 * Runs game flow across scenes from one persistent component. StartGame stores the current
 * MapRecord, loads its scene and schedules background music. The event-stage methods step through
 * a list of MapRecords in order and share the wave counters. CheckSuccessWave decides after each
 * successful wave whether play goes to the next wave, the next event stage or the result state.
 * Update advances the save data each frame and starts the pending music about one second after it
 * was requested.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

// 게임 전체적으로 필요한 정보 
public class GameBaseMgr : MonoBehaviour
{
    static GameBaseMgr m_instance = null;
    /// <summary>
    /// The first access creates a GameObject marked DontDestroyOnLoad and adds this component, so
    /// fields set here survive scene loads. Later accesses return the same component.
    /// </summary>
    public static GameBaseMgr Instance
    {
        get
        {
            if( null == m_instance )
            {
                GameObject vInstance = new GameObject("GameBaseMgr");
                GameObject.DontDestroyOnLoad( vInstance );

                m_instance = vInstance.AddComponent<GameBaseMgr>();
            }

            return m_instance;
        }
    }

    public void CheckLoad()
    {
        XcSingleton<TableMgr>.Instance.CheckLoad();
        XcSingleton<GameInfoMgr>.Instance.CheckLoad();

        // Ads once per boot, after the tables (Define reads the ad ids from them).
        if (false == m_isAdInit)
        {
            m_isAdInit = true;
            AdMgr.Instance.Init();
        }
    }
    /// <summary>
    /// The instance persists across scenes, so once set this flag stays set for the rest of the
    /// run, and later CheckLoad calls skip AdMgr.Init.
    /// </summary>
    bool m_isAdInit = false;

    public List<MapRecord> eventStageRecord = null;
    public int eventStageGroupIndex;
    public int eventStageIndex;
    /// <summary>
    /// Starts an event group. eventStageIndex is set to -1 so that NextEventStageStart's increment
    /// lands on 0. Each event record counts three waves, so a group of 4 records gives
    /// totalStageWaveIndex 12. With a null record list the wave counters are left untouched and
    /// nothing loads.
    /// </summary>
    public void OpenEventStageScene( int _index )
    {
        eventStageGroupIndex = _index;
        eventStageIndex = -1;
        eventStageRecord = XcSingleton<TableMgr>.Instance.mapTable.GetSelectMapRecord_event( _index );
        if( null == eventStageRecord )
        {
            return;
        }

        totalStageWaveIndex = eventStageRecord.Count * 3;
        stageWaveIndex = 0;
        NextEventStageStart();
    }
    
    /// <summary>
    /// Increments first and checks afterward. With 3 records, calls land on 0, 1 and 2 and start
    /// those stages, and the next call reaches 3 and returns without starting a game.
    /// </summary>
    public void NextEventStageStart()
    {
        eventStageIndex ++;
        if( null == eventStageRecord)
        {
            return;
        }
        if( eventStageRecord.Count <= eventStageIndex )
        {
            return;
        }

        StartGame( eventStageRecord[eventStageIndex ] );
    }
    

    
    /// <summary>
    /// Picks a reward id from the group by star count 0–3, with any other count using def_reward.
    /// It then draws one entry at random from that reward record. A missing group returns null
    /// silently, and the other failed lookups log an error before returning null.
    /// </summary>
    public RewardRecordData GetRewardRecordData(int _star, eMAP_KIND _type,int _groupIdx)
    {
        RewardGroupRecord _group = XcSingleton<TableMgr>.Instance.rewardGroupTable.GetRecord( _type, _groupIdx);
        if (null == _group)
        {
            return null;
        }
        int vRewards = 0;
        switch (_star)
        {
            case 0:
                vRewards = _group.star_0;
                break;
            case 1:
                vRewards = _group.star_1;
                break;
            case 2:
                vRewards = _group.star_2;
                break;
            case 3:
                vRewards = _group.star_3;
                break;
            default:
                vRewards = _group.def_reward;
                break;
        }

        RewardRecord vRec = XcSingleton<TableMgr>.Instance.rewardTable.GetRecord(vRewards);
        if (null == vRec)
        {
            Debug.LogError("GetRewardRecordData[null == _record] : " + vRewards);
            return null;
        }
        RewardRecordData vSelect = vRec.GetRandomData();
        if (null == vSelect)
        {
            Debug.LogError("GetRewardRecordData[null == _select] :" + vRewards);
            return null;
        }

        // For a user reward, amount is looked up as a collect table index. When that entry is
        // already collected, the draw is replaced by one from def_reward, and that replacement is
        // returned as it is.
        if (vSelect.rewardType == eREWARD_TYPE.user)
        {
            // 이미 대상이 있으면 기본 보상
            if (XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectData(vSelect.amount) != null)
            {
                vRewards = _group.def_reward;
                vRec = XcSingleton<TableMgr>.Instance.rewardTable.GetRecord(vRewards);
                if (null == vRec)
                {
                    Debug.LogError("GetRewardRecordData[eREWARD_TYPE.user][null == _record] : " + vRewards);
                    return null;
                }
                vSelect = vRec.GetRandomData();
                if (null == vSelect)
                {
                    Debug.LogError("GetRewardRecordData[eREWARD_TYPE.user][null == _select] :" + vRewards);
                    return null;
                }
            }
        }

        return vSelect;
    }
          
    public int rewardCollectIndex = -1;
    
    /// <summary>
    /// Acts only when GameLogicMgr reports the wave succeeded. A star is added first when
    /// IsSuccStar holds, so the final wave's star is counted before the result. A wave index of 2
    /// or more ends the stage: a normal stage goes to result with isSuccess set. An event stage
    /// goes to result only on its last record, and otherwise to evnet_change. Earlier waves close
    /// the current stage animation and return to the wave state.
    /// </summary>
    public void CheckSuccessWave()
    {
        if (MonoSingletonBase<GameLogicMgr>.instance.IsWaveSucc())
        {
            if (MonoSingletonBase<GameLogicMgr>.instance.IsSuccStar())
            {
                MonoSingletonBase<GameLogicMgr>.instance.SetStar(MonoSingletonBase<GameLogicMgr>.instance.getStar + 1);
            }

            if (MonoSingletonBase<GameLogicMgr>.instance.getWaveIdx >= 2)
            {
                if (m_mapRecord.type_kind == eMAP_KIND.event_stage)
                {
                    // Count-1 is the last record. For example, with 3 records, index 2 ends the
                    // event.
                    if (eventStageIndex >= eventStageRecord.Count - 1)
                    {
                        // 마지막 이벤트 스테이지는 3성으로 맞춰준다 
                        MonoSingletonBase<GameLogicMgr>.instance.SetStar(3);

                        MonoSingletonBase<GameLogicMgr>.instance.isSuccess = true;
                        MonoSingletonBase<GameLogicMgr>.instance.getLogicMgr.SetState(eGAME_LOGIC.result);
                    }
                    else
                    {
                        MonoSingletonBase<GameLogicMgr>.instance.getLogicMgr.SetState(eGAME_LOGIC.evnet_change);
                    }
                }
                else
                {
                    MonoSingletonBase<GameLogicMgr>.instance.isSuccess = true;
                    MonoSingletonBase<GameLogicMgr>.instance.getLogicMgr.SetState(eGAME_LOGIC.result);
                }
            }
            else
            {
                if (null != StageMgr.instance.currentStage)
                {
                    StageMgr.instance.currentStage.CloseAni();
                }
                MonoSingletonBase<GameLogicMgr>.instance.getLogicMgr.SetState(eGAME_LOGIC.wave);
            }
        }
    }

    public MapRecord getMapRecord
    {
        get
        {
            return m_mapRecord;
        }
    }

    MapRecord m_mapRecord;

    /// <summary>
    /// When the table has no entry, the current record stays unchanged and false is returned, so
    /// StartGame(int) stops before loading anything.
    /// </summary>
    public bool SetMapRecord( int _tableIdx )
    {
        MapRecord vRecord = XcSingleton<TableMgr>.Instance.mapTable.GetRecord(_tableIdx);
        if (null == vRecord)
        {
            return false;
        }
        m_mapRecord = vRecord;
        return true;
    }

    public int stageWaveIndex;
    public int totalStageWaveIndex;

    public void StartGame( int _tableidx )
    {
        if( false == SetMapRecord( _tableidx ) )
        {
            return;
        }

        StartGame( m_mapRecord );
    }

    /// <summary>
    /// SetPlaySound only arms a timer, and Update plays m_soundPath once m_time passes 1 second. A
    /// second call within that second replaces the path and restarts the wait.
    /// </summary>
    bool m_isSoundAction = false;

    void SetPlaySound( string _path )
    {
        m_isSoundAction = true;
        m_soundPath = _path;
        m_time = 0;
    }
    
    string m_soundPath = string.Empty;
    float m_time = 0;

    /// <summary>
    /// The record is stored even when null, and a null record returns before any scene load. Music
    /// is split evenly: Random.Range(0, 100) yields 0–99, and 0–49 picks play_1.
    /// </summary>
    public void StartGame( MapRecord _record )
    {
        m_mapRecord = _record;
        if( null == m_mapRecord )
        {
            return;
        }
        OpenScene( m_mapRecord.path );
        SoundMgr.Instance.CloseBgm();
        SetPlaySound(Random.Range(0, 100) < 50 ? "sound/play_1" : "sound/play_2");


        // Event stages keep the counters set by OpenEventStageScene, so waves add up across
        // records. Every other stage resets to three waves starting at 0.
        if(m_mapRecord.type_kind != eMAP_KIND.event_stage )
        {
            totalStageWaveIndex = 3;
            stageWaveIndex = 0;
        }

    }

    /// <summary>
    /// Stops the play dialog's danger sound and trap first, when that dialog exists, so they do not
    /// continue into the main scene.
    /// </summary>
    public void OpenMainScene()
    {
        if (UIPlayDlg.instance != null)
        {

            UIPlayDlg.instance.StopDangerSound();
            UIPlayDlg.instance.StopTrap();
        }

        OpenScene("MainScene");
        SoundMgr.Instance.CloseBgm();
        SetPlaySound( "sound/main" );
    }
    public void OpenTutorialScene()
    {
        m_mapRecord = XcSingleton<TableMgr>.Instance.mapTable.GetTutorialRecord();
        OpenScene( "TutorialScene" );
        SoundMgr.Instance.CloseBgm();
        SetPlaySound("sound/story_play_1");
    }


    public void OpenRoomScene()
    {
        if (UIPlayDlg.instance != null)
        {
            UIPlayDlg.instance.StopDangerSound();
            UIPlayDlg.instance.StopTrap();
        }
        SoundMgr.Instance.CloseBgm();
        OpenScene( "RoomScene" );
        SetPlaySound("sound/room");
    }
    public void OpenOptionScene()
    {
        OpenScene( "OptionScene" );

    }

    /// <summary>
    /// Loads synchronously and replaces the current scene. This component survives the load because
    /// of DontDestroyOnLoad.
    /// </summary>
    public void OpenScene( string _scene )
    {
        SceneManager.LoadScene( _scene );
    }
    IEnumerator LoadingScene( string _scene )
    {
        yield return SceneManager.LoadSceneAsync( _scene );
    }

    void Awake()
    {

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame in every scene, because this object persists.
        XcSingleton<GameInfoMgr>.Instance.gameData.Update();

        if( m_isSoundAction )
        {
            m_time += Time.deltaTime;
            if( m_time > 1.0f )
            {
                m_isSoundAction = false;
                SoundMgr.Instance.PlayBgm( m_soundPath );
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }

}
