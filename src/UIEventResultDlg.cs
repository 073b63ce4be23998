/*
 * Shows the result of an event stage. Open quiets the play screen, shows the success or failure
 * object groups, and on success grants and saves the stage reward, then reports the result to
 * analytics. Update plays a success or failure sound once, a little over a second after Open. The
 * buttons go to the main or room scene, buy a replay with gold, or share a screenshot. The replay
 * price is the per-replay gold times the shared replay counter: Open shows it, and OnClick_Replay
 * charges it and then increments the counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIEventResultDlg : MonoBehaviour
{

    /// <summary>
    /// Open activates every object here on success and every object in failed on failure, so the
    /// two groups are never shown together.
    /// </summary>
    public GameObject[]     success;
    public GameObject[]     failed;

    public Button           btnMain;
    public Button           btnRoom;
    public Button           btnRePlay;
    public Button btnScreenShot;

    //--reward------
    public GameObject       imgRewardChar;
    /// <summary>
    /// Parent transform under which Open creates the reward character model for a user-type reward.
    /// </summary>
    public GameObject       attachRewardChar;
    public Text             textRewardGold;
    public GameObject       imgRewardGold;
    public Text             textRewardCash;
    public GameObject       imgRewardCash;
    //--------------

    public GameObject       star3Effect;
    /// <summary>
    /// Shows the gold a replay costs, computed in Open from the same two values OnClick_Replay
    /// charges.
    /// </summary>
    public Text             textNeedRePlayGold;

    /// <summary>
    /// Seconds since Open, counted by Update until the result sound plays. Open resets this and the
    /// played flag, so each opening plays the sound once.
    /// </summary>
    float m_soundTime = 0.0f;
    bool m_isPlayedSoudn = false;
    /// <summary>
    /// Copy of the success flag taken in Open, read later by Update to pick the sound.
    /// </summary>
    bool m_success = false;

    public bool isOpen { get { return gameObject.activeSelf; } }
    public void Close()
    {
        gameObject.SetActive( false );
    }
    /// <summary>
    /// Reads the logic's success flag once, so it has to be called after the stage has finished. On
    /// success, every call adds and saves the reward.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive( true );

        // The three-star effect starts hidden and is switched on only in the success branch.
        star3Effect.SetActive( false );

        UIPlayDlg.instance.StopTrap();

        UIPlayDlg.instance.readyCount_poison.Close();
        UIPlayDlg.instance.readyCount_ice.Close();
        UIPlayDlg.instance.readyCount_light.Close();
        UIPlayDlg.instance.readyCount_heart.Close();

        UIPlayDlg.instance.CloseTimeOverWaring();

        // Stage group level before any reward is applied. It is compared at the end of Open to
        // show a message only when it has risen.
        int old = XcSingleton<GameInfoMgr>.Instance.GetStageGroupLevel();

        UIPlayDlg.instance.CloseCurtain();
        UIPlayDlg.instance.StopTrap();
        // Example: a per-replay cost of 100 with a counter of 2 shows 200, the same amount
        // OnClick_Replay would charge.
        textNeedRePlayGold.text = MathUtil.GetGoldString(
            XcSingleton<Define>.Instance.need_replay_event_gold * (int)XcSingleton<Define>.Instance.replay_event_count);

        
        // 성공 여부
        bool isSuccess = MonoSingletonBase<GameLogicMgr>.instance.isSuccess;
        m_success = isSuccess;
        
        m_soundTime = 0.0f;
        m_isPlayedSoudn = false;

        for (int i = 0; i < success.Length; ++i )
            success[i].SetActive( isSuccess );

        for (int i = 0; i < failed.Length; ++i )
            failed[i].SetActive( !isSuccess );

        if (isSuccess)
        {
            star3Effect.SetActive( true );

            // -- 성공
            // 보상 정보 가져오기
            RewardRecordData rewardData = GameBaseMgr.Instance.GetRewardRecordData(
                3, GameBaseMgr.Instance.getMapRecord.type_kind, GameBaseMgr.Instance.getMapRecord.type_index );

            // With no reward record, nothing is granted and the reward icons are not touched.
            if (null != rewardData)
            {
                switch( rewardData.rewardType )
                {
                    // Gold and seed rewards update their label, add the amount to the player data
                    // and save at once.
                    case eREWARD_TYPE.gold: // 세금
                        textRewardGold.text = MathUtil.GetGoldString(rewardData.amount);
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(rewardData.amount);
                        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
                        break;
                    case eREWARD_TYPE.seed: // 캡슐
                        textRewardCash.text = MathUtil.GetGoldString( rewardData.amount );
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed(rewardData.amount);
                        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
                        break;
                    case eREWARD_TYPE.user: // 박스
                        // For a user reward, the amount is an entity id. Its model is created
                        // under attachRewardChar, moved to the UI layer and scaled by 100, and the
                        // id is added to the collection and saved. A missing entity record grants
                        // nothing.
                        EntityRecord rec = XcSingleton<TableMgr>.Instance.entityTable.GetRecord(rewardData.amount);
                        if (null != rec)
                        {
                            GameObject createObj = ResUtil.CreateGameObject( rec.path, attachRewardChar.transform );
                            ResUtil.SetChildLayer( createObj.transform, "UI" );
                            createObj.transform.localScale = new Vector3( 100.0f, 100.0f, 100.0f );
                            XcSingleton<GameInfoMgr>.Instance.collectData.AddCollectData( rewardData.amount );
                            XcSingleton<GameInfoMgr>.Instance.collectData.Save();

                            // GameBaseMgr에서 기록 데이터 검색하기 위해 저장
                            GameBaseMgr.Instance.rewardCollectIndex = rewardData.amount;
                        }
                        break;
                }

                // Only the icon matching the reward type stays visible. Each icon is optional and
                // is skipped when unassigned.
                if(null != imgRewardGold)
                {
                    imgRewardGold.SetActive( rewardData.rewardType == eREWARD_TYPE.gold );
                }
                if (null != imgRewardCash)
                {
                    imgRewardCash.SetActive( rewardData.rewardType == eREWARD_TYPE.seed );
                }
                if (null != imgRewardChar)
                {
                    imgRewardChar.SetActive( rewardData.rewardType == eREWARD_TYPE.user );
                }
            }

		}
        else
        {
            // -- 실패
            if( null != imgRewardGold )
            {
                imgRewardGold.SetActive(false);
            }
            if (null != imgRewardCash)
            {
                imgRewardCash.SetActive(false);
            }
            if (null != imgRewardChar)
            {
                imgRewardChar.SetActive(false);
            }

        }

        SoundMgr.Instance.CloseBgm();
        
        // Message 24 from the string table opens only when the stage group level is now higher
        // than at the start of Open.
        if ( old < XcSingleton<GameInfoMgr>.Instance.GetStageGroupLevel() )
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox( XcSingleton<TableMgr>.Instance.stringTable.GetText(24), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal );
        }

        // Reports the stage index, the outcome and the replay counter minus one.
        AnalyticsMgr.Instance.GameEventResult( GameBaseMgr.Instance.getMapRecord.type_index, isSuccess, (int)XcSingleton<Define>.Instance.replay_event_count - 1 );
    }

    public void    OnClick_menu()
    {
        GameBaseMgr.Instance.OpenMainScene();
    }
    void    OnClick_room()
    {
        GameBaseMgr.Instance.OpenRoomScene();
    }
    void    OnClick_Replay()
    {
        // The price is the counter times the per-replay gold, as a long. For example, counter 3
        // and 100 gold needs 300. With less gold than that, the click does nothing.
        long needGold = (int)XcSingleton<Define>.Instance.replay_event_count * XcSingleton<Define>.Instance.need_replay_event_gold;
        if ( XcSingleton<GameInfoMgr>.Instance.gameData.getGold < needGold )
            return;

        // 돈 사용.
        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold( -needGold );
        XcSingleton<GameInfoMgr>.Instance.gameData.Save();
        
        // 해당 보상 스테이지 열기

        GameBaseMgr.Instance.OpenEventStageScene( GameBaseMgr.Instance.eventStageGroupIndex );
        XcSingleton<Define>.Instance.replay_event_count++;
    }

    /// <summary>
    /// Waits for the end of the frame so that ReadPixels copies the fully rendered screen. It then
    /// fills a screen-sized RGB texture without mipmaps, passes it to the share intent with
    /// Define.review_url, and destroys it right after that call.
    /// </summary>
    IEnumerator PostScreenshot()
    {
        // 렌더링 종료 후 스크린샷 추출 하기 위해서 기다림
        yield return new WaitForEndOfFrame();

        int width = Screen.width, height = Screen.height;
        Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
        tex.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
        tex.Apply();

        AndroidSocialGate.StartShareIntent( "LiberVember", Define.review_url, tex, string.Empty );
        Destroy( tex );
    }

    /// <summary>
    /// Without the permission, the click is ignored. Otherwise the capture runs as a coroutine on
    /// this object, so the object must stay active until the frame ends.
    /// </summary>
    void OnClick_ScreenShot()
    {
        // 권한이 없으면 캡쳐 못하게 막기
        if( false == PermisstionsMgr.Instance.CheckPermission() )
        {
            return;
        }
        StartCoroutine( PostScreenshot() );
    }


    /// <summary>
    /// Each navigation button gets the button sound first and then its handler. The screenshot
    /// button has no sound. Unassigned buttons are skipped.
    /// </summary>
    void    Awake()
    {
        if(null != btnMain)
        {
            btnMain.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnMain.onClick.AddListener(OnClick_menu);
        }
        if(null != btnRoom)
        {
            btnRoom.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnRoom.onClick.AddListener(OnClick_room);
        }
        if(null != btnRePlay)
        {
            btnRePlay.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnRePlay.onClick.AddListener(OnClick_Replay);
        }
        if(null != btnScreenShot)
        {
            btnScreenShot.onClick.AddListener(OnClick_ScreenShot);
        }
        
    }
    /// <summary>
    /// Runs only while the dialog is active, so the delay counts from Open. After a bit more than
    /// one second, it plays the success or failure sound once and stops counting.
    /// </summary>
    void    Update()
    {
        if( false == m_isPlayedSoudn )
        {
            m_soundTime += Time.deltaTime;
            if (m_soundTime > 1.0f)
            {
                if (m_success)
                {
                    SoundMgr.Instance.PlayEffectSound("sound/play_result_successx3");
                }
                else
                {
                    SoundMgr.Instance.PlayEffectSound("sound/play_result_fail");
                }

                m_isPlayedSoudn = true;
            }
        }
    }
}
