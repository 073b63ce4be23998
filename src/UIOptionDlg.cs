/*
 * Options dialog: Awake wires each assigned toggle and button to a handler, most preceded by a
 * button sound, and Update finishes closing through m_state. Closing and starting the tutorial
 * both play the "out" animation and leave the rest to Update once the animation stops. Toggles
 * persist settings through SoundMgr volumes or PlayerPrefs, and the server actions (post, load,
 * save, bug report) share one gate that first ensures a cloud login and an HTTP login before doing
 * anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionDlg : UIBaseDlg
{
    public Toggle toggleBgm = null;
    public Toggle toggleSound = null;
    public Button btnTutorial = null;
    public Button btnInappReset = null;
    public Button btnReview = null;
    public Button btnFacebook = null;
    public Button btnMiteTia = null;
    public Button btnSoundPermission = null;
    public Button btnClose = null;
    public Button btnRank = null;
    public Button btnAchievement = null;
    public Button btnLanguage = null;
    public Button btnLoadData = null;
    public Button btnSaveData = null;
    public Button btnTwitter = null;
    public Toggle toggleGraphic = null;
    public Toggle toggleBattery = null;
    public Button btnPost = null;
    public Button btnBugSend = null;
    public Button btnMoveTouch = null;

    public GameObject alarmPost = null;

    public Animation ani = null;

    public enum eSTATE
    {
        OPEN = 0,
        CLOSE,
        TUTORIAL
    }

    /// <summary>
    /// OPEN means idle; CLOSE and TUTORIAL are set by the handlers that start the "out" animation
    /// and are read every frame in Update.
    /// </summary>
    eSTATE m_state = eSTATE.OPEN;
    public override void Open()
    {
        base.Open();
        // Reopening always starts idle, including after a tutorial exit, whose branch in Update
        // leaves the state unchanged.
        m_state = eSTATE.OPEN;
    }

    public void OnClick_Close()
    {
        m_state = eSTATE.CLOSE;
        ani.Play("out");
    }

    private void OnClick_Tutorial()
    {
        // Cancel only closes the box; OK runs OnEvent_Tutorial.
        UIMainDlg.Instance.msgbox = MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(41), UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, OnEvent_Tutorial);
    }

    private void OnEvent_Tutorial()
    {
        // Sets the tutorial key to 0 before leaving, then lets Update open the tutorial scene once
        // the "out" animation ends.
        PlayerPrefs.SetInt("tutorial", 0);

        m_state = eSTATE.TUTORIAL;
        ani.Play("out");
    }

    private void OnClick_InappReset()
    {
        InappMgr.Instance.RestorePurchase();
    }

    private void OnClick_Review()
    {
        Application.OpenURL(Define.review_url);

        // Opening the review page also records the review mission; Facebook and Twitter do the
        // same with their own mission types, while the other link buttons only open a URL.
        XcSingleton<GameInfoMgr>.Instance.misstionData.SetMisstion(eMISSTION_TYPE.review);
    }

    private void OnClick_Facebook()
    {
        Application.OpenURL(Define.facebook_url);

        XcSingleton<GameInfoMgr>.Instance.misstionData.SetMisstion(eMISSTION_TYPE.facebook);
    }

    private void OnClick_MiteTia()
    {
        Application.OpenURL(Define.peachblood_url);
    }

    private void OnClick_SoundPermission()
    {
        Application.OpenURL(Define.soundpermission_url);
    }

    private void OnClick_twitter()
    {
        Application.OpenURL(Define.twitter_url);

        XcSingleton<GameInfoMgr>.Instance.misstionData.SetMisstion(eMISSTION_TYPE.twitter);
    }

    private void OnClick_Sound(bool _isOn)
    {
        // The toggle is all-or-nothing: on sets full volume 1.0, off mutes to 0.0; Awake shows it
        // on for any volume above zero, so a partial volume appears as on.
        SoundMgr.Instance.SetVolume_effect( _isOn ? 1.0f : 0.0f, true);
    }

    private void OnClick_Bgm(bool _isOn)
    {
        // Same on/off mapping as the effects toggle, applied to music.
        SoundMgr.Instance.SetVolume_bgm( _isOn ? 1.0f : 0.0f, true);
    }

    private void OnClick_Graphic(bool _isOn)
    {
        // Stored inverted: toggle on writes 0 and off writes 1, matching Awake, which shows the
        // toggle on when the key is missing or 0.
        PlayerPrefs.SetInt("graphic", _isOn ? 0 : 1);
        PlayerPrefs.Save();
    }

    private void OnClick_Battery(bool _isOn)
    {
        // Same inverted encoding; battery on (0) caps the frame rate at 35, off (1) allows 60, and
        // vSync is disabled in both cases so targetFrameRate takes effect.
        PlayerPrefs.SetInt("battery", _isOn ? 0 : 1);

        // Read back from what was just written, so battery always equals the toggle's inverse.
        int battery = PlayerPrefs.GetInt("battery", 1);
        if (battery == 0)
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 35;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        }
        PlayerPrefs.Save();
    }

    private void OnClick_Achievement()
    {
        CloudMgr.Instance.ShowAchievement();
    }

    private void CheckLogin()
    {
        // Copies the Google Play player id and name into the HTTP login request and sends it;
        // every caller returns right after without doing its own action, so that action runs only
        // on a later press.
        HttpMgr.Instance.uuid = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId;

        HttpMgr.Instance.login.nickName = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.name;

        HttpMgr.Instance.SendHttp(HttpMgr.Instance.login);
    }

    private void OnClick_Post()
    {
        // Shared gate used by post, load, save and bug report: ignore presses while a request is
        // in flight; before the HTTP session is initialised, log into the cloud service first, or
        // if already logged in send the server login, and stop either way.
        if (HttpMgr.Instance.isConnecting)
            return;

        if (HttpMgr.Instance.isInit == false)
        {
            if (CloudMgr.Instance.IsLogin() == false)
            {
                CloudMgr.Instance.Login();
                return;
            }

            CheckLogin();

            return;
        }

        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.postInfo);
    }

    private void OnClick_Rank()
    {
        CloudMgr.Instance.ShowRank(0);
    }

    private void OnClick_Language()
    {
        UIMainDlg.Instance.languageDlg.Open();
    }

    private void OnClick_LoadData()
    {
        if (HttpMgr.Instance.isConnecting)
            return;

        if (HttpMgr.Instance.isInit == false)
        {
            if (CloudMgr.Instance.IsLogin() == false)
            {
                CloudMgr.Instance.Login();
                return;
            }

            CheckLogin();

            return;
        }

        // saveTime goes through DateTime.Parse with the current culture; the fields are printed
        // without zero padding, so minute 5 appears as 5, not 05.
        System.DateTime t = System.DateTime.Parse(HttpMgr.Instance.saveTime);
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(XcSingleton<TableMgr>.Instance.stringTable.GetText(46));
        sb.AppendFormat("\n({0}.{1}.{2} {3}:{4})", t.Year, t.Month, t.Day, t.Hour, t.Minute);
        // Only OK triggers OnEvent_LoadData; Cancel just closes the box.
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(sb.ToString(), UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, OnEvent_LoadData);
    }

    private void OnEvent_LoadData()
    {
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.loadGameData);
    }

    private void OnClick_SaveData()
    {
        if (HttpMgr.Instance.isConnecting)
            return;

        if (HttpMgr.Instance.isInit == false)
        {
            if (CloudMgr.Instance.IsLogin() == false)
            {
                CloudMgr.Instance.Login();
                return;
            }

            CheckLogin();

            return;
        }

        // Unlike loading, saving asks with a fixed text and no timestamp; OK runs
        // OnEvent_SaveData.
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(45), UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, OnEvent_SaveData);
    }

    private void OnEvent_SaveData()
    {
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.saveGameData);
    }

    private void OnClick_MoveTouch()
    {
        UIMainDlg.Instance.touchMoveDlg.Open();
    }

    void Awake()
    {
        // MoveTouch is the one button whose handler is added before its click sound; all others
        // add the sound first.
        if (null != btnMoveTouch)
        {
            btnMoveTouch.onClick.AddListener(OnClick_MoveTouch);
            btnMoveTouch.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }

        if (null != toggleSound)
        {
            // isOn is set before the listener is added, so initialising from the saved volume
            // doesn't fire OnClick_Sound and rewrite the setting.
            toggleSound.isOn = SoundMgr.Instance.getVolume_effect > 0.0f ? true : false;
            toggleSound.onValueChanged.AddListener(OnClick_Sound);
        }        

        if (null != toggleGraphic)
        {
            toggleGraphic.isOn = PlayerPrefs.GetInt("graphic", 0) == 0;
            toggleGraphic.onValueChanged.AddListener(OnClick_Graphic);
        }

        if (null != toggleBattery)
        {
            // A missing battery key defaults to 1, so the toggle starts off.
            toggleBattery.isOn = PlayerPrefs.GetInt("battery", 1) == 0;
            toggleBattery.onValueChanged.AddListener(OnClick_Battery);
        }

        if (null != toggleBgm)
        {
            toggleBgm.isOn = SoundMgr.Instance.getVolume_bgm > 0.0f ? true : false;
            toggleBgm.onValueChanged.AddListener(OnClick_Bgm);
        }

        if (null != btnClose)
        {
            // Close plays PlaySoundKey instead of the generic button sound.
            btnClose.onClick.AddListener(SoundMgr.Instance.PlaySoundKey);
            btnClose.onClick.AddListener(OnClick_Close);
        }

        if (null != btnTutorial)
        {
            btnTutorial.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnTutorial.onClick.AddListener(OnClick_Tutorial);
        }

        if (null != btnInappReset)
        {
            btnInappReset.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappReset.onClick.AddListener(OnClick_InappReset);
        }

        if (null != btnReview)
        {
            btnReview.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnReview.onClick.AddListener(OnClick_Review);
        }

        if (null != btnFacebook)
        {
            btnFacebook.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnFacebook.onClick.AddListener(OnClick_Facebook);
        }

        if (null != btnTwitter)
        {
            btnTwitter.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnTwitter.onClick.AddListener(OnClick_twitter);
        }

        if (null != btnMiteTia)
        {
            btnMiteTia.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnMiteTia.onClick.AddListener(OnClick_MiteTia);
        }

        if (null != btnSoundPermission)
        {
            btnSoundPermission.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnSoundPermission.onClick.AddListener(OnClick_SoundPermission);
        }

        if (null != btnAchievement)
        {
            btnAchievement.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnAchievement.onClick.AddListener(OnClick_Achievement);
        }

        if (null != btnRank)
        {
            btnRank.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnRank.onClick.AddListener(OnClick_Rank);
        }

        if (null != btnLanguage)
        {
            btnLanguage.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnLanguage.onClick.AddListener(OnClick_Language);
        }

        if (null != btnLoadData)
        {
            btnLoadData.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnLoadData.onClick.AddListener(OnClick_LoadData);
        }

        if (null != btnSaveData)
        {
            btnSaveData.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnSaveData.onClick.AddListener(OnClick_SaveData);
        }

        if (null != btnPost)
        {
            btnPost.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnPost.onClick.AddListener(OnClick_Post);
        }

        if (null != btnBugSend)
        {
            btnBugSend.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnBugSend.onClick.AddListener(OnClick_BugOpen);
        }
    }

    private void OnClick_BugOpen()
    {
        if (HttpMgr.Instance.isConnecting)
            return;

        if (HttpMgr.Instance.isInit == false)
        {
            if (CloudMgr.Instance.IsLogin() == false)
            {
                CloudMgr.Instance.Login();
                return;
            }

            CheckLogin();

            return;
        }
        UIMainDlg.Instance.bugDlg.Open();
    }

    void Start ()
    {

    }

    void Update () {

        // Waits for the "out" animation to stop; m_state returns to OPEN before closing so this
        // branch runs only once.
        if (m_state == eSTATE.CLOSE)
        {
            if (false == ani.isPlaying)
            {
                m_state = eSTATE.OPEN;
                UIMainDlg.Instance.CloseCurtain();
                Close();
            }
        }
        else if(m_state == eSTATE.TUTORIAL)
        {
            // Same wait as CLOSE, but the tutorial scene is opened before the dialog closes.
            if (false == ani.isPlaying)
            {
                UIMainDlg.Instance.CloseCurtain();
                GameBaseMgr.Instance.OpenTutorialScene();
                Close();
            }
        }

        if(null != alarmPost)
        {
            // The post alarm badge follows HttpMgr.IsHavePost every frame, with SetActive called
            // only when the value differs.
            var isAlram = HttpMgr.Instance.IsHavePost();
            if(alarmPost.activeSelf != isAlram)
            {
                alarmPost.SetActive(isAlram);
            }
        }
	}
}
