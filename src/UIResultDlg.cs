/*
 * Shows the result at the end of a stage and handles navigation away from it. Open closes the play
 * overlays and reads success and star count from GameLogicMgr. It then switches the widgets,
 * grants and saves the reward, reports the result, and may show an ad or a level-up message.
 * Buttons only record a pending eSTATE and play the panel's out animation; Update waits for that
 * animation to end before changing scene. Update also plays the result sound once, after one
 * second. The screenshot button captures the screen at the end of the frame and shares it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIResultDlg : MonoBehaviour
{
    public GameObject[]     success;
    public GameObject[]     failed;
    public GameObject[]     imgStar;
    public GameObject       imgTryAgain;

    public Button           btnMain;
    public Button           btnRoom;
    public Button           btnNext;
    public Button           btnReplay_success;
    public Button           btnReplay_Failed;
    public Button           btnScreenShot;

    public GameObject       imgRewardChar;
    public GameObject       attachRewardChar;
    public Text             textRewardGold;
    public GameObject       imgRewardGold;
    public Text             textRewardCash;
    public GameObject       imgRewardCash;


    public GameObject       startParent;
    public GameObject       star3Effect;
    public Animation        anipanel;
    public enum eSTATE
    {
        none = 0,
        main,
        room,
        next_game,
        restart_game,
    }
    /// <summary>
    /// Holds the navigation a button has chosen; none means nothing is pending.
    /// </summary>
    eSTATE  m_state         = eSTATE.none;
    float   m_rank_score_time = 0f;
    float   m_soundTime = 0f;
    /// <summary>
    /// Set once the delayed result sound has played; Open clears it.
    /// </summary>
    bool    m_isPlayedSoudn = false;
    bool    m_success;
    int     m_starCount;

    public bool isOpen
    {
        get { return this.gameObject.activeSelf; }
    }

    public void SetStar( int _star )
    {
        // Turns on the first _star stars: 2 turns on entries 0 and 1, and any value of 0 or less
        // turns them all off.
        for( int i = 0; i < imgStar.Length; ++i )
        { imgStar[i].SetActive( (_star > i) ); }
    }

    public void Close()
    { this.gameObject.SetActive( false ); }

    public void Open()
    {
        this.gameObject.SetActive( true );
        star3Effect.SetActive(false);

        UIPlayDlg.instance.CloseTimeOverWaring();
        UIPlayDlg.instance.CloseCurtain();
        UIPlayDlg.instance.StopTrap();

        UIPlayDlg.instance.readyCount_poison.Close();
        UIPlayDlg.instance.readyCount_ice.Close();
        UIPlayDlg.instance.readyCount_light.Close();
        UIPlayDlg.instance.readyCount_heart.Close();

        bool isSuccess  = GameLogicMgr.instance.isSuccess;
        int star        = GameLogicMgr.instance.getStar;

        // Read before rewards are granted so the end of Open can tell whether the stage group
        // level has risen.
        int old_level   = GameInfoMgr.Instance.GetStageGroupLevel();

        m_success       = isSuccess;
        m_starCount     = star;

        m_soundTime     = 0f;
        m_isPlayedSoudn = false;

        if( !isSuccess )
        {
            SetStar(-1);
            startParent.SetActive(false);
        }
        else
        {
            if( star >= 3 )
            {
                star3Effect.SetActive(true);
            }

            SetStar(star);
            if( star > 0 )
            {
                startParent.SetActive(true);
            }
            else
            {
                startParent.SetActive(false);
            }
        }

        if( null != btnNext )
        { btnNext.gameObject.SetActive( isSuccess ); }

        if( null != btnReplay_Failed )
        { btnReplay_Failed.gameObject.SetActive( !isSuccess ); }

        if( null != imgTryAgain )
        { imgTryAgain.SetActive( !isSuccess ); }

        for( int i = 0; i < success.Length; ++i )
        { success[i].SetActive( isSuccess); }

        for( int i = 0; i < failed.Length; ++i )
        { failed[i].SetActive( !isSuccess ); }

        if( null != btnReplay_success )
        { btnReplay_success.gameObject.SetActive(isSuccess && !(star == 3)); }

        if( isSuccess )
        {
            // The reward row is chosen by star count and the map's kind and index. A null result
            // leaves the reward widgets untouched.
            RewardRecordData rewardData = GameBaseMgr.Instance.GetRewardRecordData( star, GameBaseMgr.Instance.getMapRecord.type_kind
                                                                                            , GameBaseMgr.Instance.getMapRecord.type_index );
            if( null != rewardData )
            {
                switch( rewardData.rewardType )
                {
                case eREWARD_TYPE.gold:
                    textRewardGold.text = MathUtil.GetGoldString( rewardData.amount );
                    // Gold and seed rewards are added and saved at once, in Open.
                    GameInfoMgr.Instance.gameData.AddGold( rewardData.amount );
                    GameInfoMgr.Instance.gameData.Save();
                    break;
                case eREWARD_TYPE.seed:
                    textRewardCash.text = MathUtil.GetGoldString( rewardData.amount );
                    GameInfoMgr.Instance.gameData.AddSeed( rewardData.amount );
                    GameInfoMgr.Instance.gameData.Save();
                    break;
                case eREWARD_TYPE.user:
                    // For a user reward, amount is an entity id, not a quantity. It is looked up
                    // in the entity table and added to the collection, which is saved. Its model
                    // is spawned under attachRewardChar on the UI layer at scale 100.
                    EntityRecord entityRecord = XcSingleton<TableMgr>.Instance.entityTable.GetRecord( rewardData.amount );
                    if( null != entityRecord )
                    {
                        GameInfoMgr.Instance.collectData.AddCollectData( rewardData.amount );
                        GameInfoMgr.Instance.collectData.Save();

                        GameObject rewardObj    = ResUtil.CreateGameObject( entityRecord.path, attachRewardChar.transform );
                        ResUtil.SetChildLayer( rewardObj.transform, "UI" );
                        rewardObj.transform.localScale  =  new Vector3( 100f, 100f, 100f);

                        GameBaseMgr.Instance.rewardCollectIndex = rewardData.amount;
                    }
                    else
                    {
                        Debug.LogError("UIResultDlg::Open()[ not find char : " + rewardData.amount );
                    }
                    break;
                }

                // Only the icon that matches the reward type stays visible.
                if( null != imgRewardGold )
                { imgRewardGold.SetActive( (rewardData.rewardType == eREWARD_TYPE.gold) ); }
                if( null != imgRewardCash )
                { imgRewardCash.SetActive( (rewardData.rewardType == eREWARD_TYPE.seed) ); }
                if( null != imgRewardChar )
                { imgRewardChar.SetActive( (rewardData.rewardType == eREWARD_TYPE.user) ); }
            }
        }
        else
        {
            if( null != imgRewardGold )
            { imgRewardGold.SetActive( false ); }
            if( null != imgRewardCash )
            { imgRewardCash.SetActive( false ); }
            if( null != imgRewardChar )
            { imgRewardChar.SetActive( false ); }
        }

        SoundMgr.Instance.CloseBgm();

        // An ad popup is considered only when IsAdsHave is false and no tutorial popup exists.
        // Random.Range(0, 100) returns 0 to 99, so 20 of the 100 values open it, about one result
        // in five.
        if( !InappMgr.Instance.IsAdsHave()
        && null == UITutorialPopupDlg.instance
        && Random.Range(0, 100) < 20)
        { AdMgr.Instance.OpenPopup(); }

        m_soundTime = 0f;

        AnalyticsMgr.Instance.GameResult(GameBaseMgr.Instance.getMapRecord.type_index, isSuccess, star);

        if (isSuccess)
        {
            CloudMgr.Instance.GameResult();
        }

        // The level-up message appears only if the level read at the start of Open has risen by
        // this point.
        if( old_level < GameInfoMgr.Instance.GetStageGroupLevel() )
        {
            UIMsgBoxMgr.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(24),
                                            UIMsgBox.eBTN_TYPE.OK_BTN,
                                            UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }
    }

    /// <summary>
    /// Navigation is deferred: the handler sets m_state and plays out, and Update acts once the
    /// animation stops.
    /// </summary>
    public void OnClick_menu()
    {
        m_state = eSTATE.main;
        anipanel.Play("out");
    }

    public void OnClick_room()
    {
        m_state = eSTATE.room;
        anipanel.Play("out");
    }

    void OnClick_next()
    {
        m_state = eSTATE.next_game;
        anipanel.Play("out");
    }

    void OnClick_Replay()
    {
        m_state = eSTATE.restart_game;
        anipanel.Play("out");
    }

    void Update()
    {
        if( !m_isPlayedSoudn )
        {
            m_soundTime += Time.deltaTime;
            // The sound waits until more than one second has built up, then plays once, with a
            // separate clip for three or more stars.
            if( 1f < m_soundTime )
            {
                if( m_success )
                {
                    if ( 3 <= m_starCount)
                    {   SoundMgr.Instance.PlayEffectSound("sound/play_result_successx3"); }
                    else
                    {   SoundMgr.Instance.PlayEffectSound("sound/play_result_success" ); }
                }
                else
                { SoundMgr.Instance.PlayEffectSound("sound/play_result_fail" ); }

                m_isPlayedSoudn = true;
            }
        }

        switch( m_state )
        {
        case eSTATE.room:
            if( !anipanel.isPlaying )
            {
                // The state returns to none before the scene call, so the transition fires only
                // once.
                m_state = eSTATE.none;
                GameBaseMgr.Instance.OpenRoomScene();
            }
            break;
        case eSTATE.main:
            if( !anipanel.isPlaying )
            {
                m_state = eSTATE.none;
                GameBaseMgr.Instance.OpenMainScene();
            }
            break;
        case eSTATE.restart_game:
            if( !anipanel.isPlaying )
            {
                m_state = eSTATE.none;
                GameBaseMgr.Instance.StartGame( GameBaseMgr.Instance.getMapRecord.index );
            }
            break;
        case eSTATE.next_game:
            if( !anipanel.isPlaying )
            {
                m_state = eSTATE.none;
                // The next map is looked up from the current map's type_index; if none is found,
                // the main scene opens instead.
                MapRecord nextMap   = XcSingleton<TableMgr>.Instance.mapTable.GetSelectMapRecord( GameBaseMgr.Instance.getMapRecord.type_index );
                if( null != nextMap )
                { GameBaseMgr.Instance.StartGame( nextMap.index ); }
                else
                { GameBaseMgr.Instance.OpenMainScene(); }
            }
            break;
        }
    }

    IEnumerator PostScreenshot()
    {
        // Waits for the end of the frame so rendering is complete before ReadPixels copies the
        // screen.
        yield return new WaitForEndOfFrame();

        int width   = Screen.width;
        int height  = Screen.height;

        // Creates a full-screen RGB24 texture with no mipmaps; Apply uploads the pixels before the
        // texture goes to the share intent.
        Texture2D tex   = new Texture2D(width, height, TextureFormat.RGB24,false);
        tex.ReadPixels( new Rect(0f,0f,width,height), 0, 0 );
        tex.Apply();

        AndroidSocialGate.StartShareIntent( "AlneVel", Define.review_url, tex, string.Empty);
        // The texture is destroyed as soon as the share call returns.
        Destroy(tex);
    }

    void OnClick_ScreenShot()
    {
        // No capture starts unless the permission check passes.
        if (!PermisstionsMgr.Instance.CheckPermission())
        { return; }

        StartCoroutine(PostScreenshot());
    }

    void Awake()
    {
        if( null != btnMain )
        {
            // Listeners run in the order added, so the button sound plays before the action. The
            // screenshot button gets no sound, and both replay buttons share OnClick_Replay.
            btnMain.onClick.AddListener( SoundMgr.Instance.PlayBtnSound );
            btnMain.onClick.AddListener(OnClick_menu);
        }

        if( null != btnRoom )
        {
            btnRoom.onClick.AddListener( SoundMgr.Instance.PlayBtnSound );
            btnRoom.onClick.AddListener(OnClick_room);
        }

        if( null != btnNext )
        {
            btnNext.onClick.AddListener( SoundMgr.Instance.PlayBtnSound );
            btnNext.onClick.AddListener(OnClick_next);
        }

        if( null != btnReplay_success )
        {
            btnReplay_success.onClick.AddListener( SoundMgr.Instance.PlayBtnSound );
            btnReplay_success.onClick.AddListener(OnClick_Replay);
        }
        if( null != btnReplay_Failed )
        {
            btnReplay_Failed.onClick.AddListener( SoundMgr.Instance.PlayBtnSound );
            btnReplay_Failed.onClick.AddListener(OnClick_Replay);
        }

        if (null != btnScreenShot)
        {
            btnScreenShot.onClick.AddListener(OnClick_ScreenShot);
        }
    }
}
