/*
 * Room screen controller, kept as a singleton, that runs a small state machine for moving between
 * the room, the in-app shop and the user list. Click handlers act only while the state is NONE:
 * they set a transition state and start curtain or panel animations. Update then polls those
 * animations each frame and finishes the transition by closing the other panel, idling the curtain
 * or loading the main scene, and then returns to NONE. Update also feeds the sunshine gauge, syncs
 * the shop alarm markers and handles the Escape key. Shop items read this class's colours and its
 * msgbox field.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class UIRoomDlg : MonoSingletonBase<UIRoomDlg>
{
    #region Public Inspector Members

    public Camera uiCamera;
    public Animation[] curtain;
    public Button btnBack;
    public Button btnInappShop;
    public Button btnInappUser;
    public Button btnScreenShot;
    public Button btnUseSun;

    public Button btnInappShop_inuser;
    public Button btnInappUser_inshop;

    public Button btnScreen;

    public Text textCharCount;

    public UITimeGauage sunTimeGauage;
    public UIScreenShotDlg screenShot;

    public UIInappShopDlg inappShop;

    public UIUserListDlg userlist;

    public GameObject[] startActiveList;

    public GameObject seedSpawnEffect;
    public GameObject sunEffect;
    public GameObject[] alarmShop;

    /// <summary>
    /// Message box opened when a shop purchase falls short; while it is set, Escape closes it
    /// instead of acting on panels.
    /// </summary>
    public UIMsgBox msgbox;

    #endregion

    #region Non Public Members

    /// <summary>
    /// Current transition. NONE means idle and is the only state in which the click handlers and
    /// Escape act, so only one transition runs at a time.
    /// </summary>
    private eSTATE m_state;

    #endregion

    /// <summary>
    /// Cost text colours used by shop items and room slots: gold_have_color when affordable,
    /// gold_hohave_color when not.
    /// </summary>
    public Color gold_have_color = Color.white;
    public Color gold_hohave_color = Color.red;

    /// <summary>
    /// Every state except NONE is finished by Update once its animation stops. POPUP_CLOSE is never
    /// set inside this class; it only arrives through SetState.
    /// </summary>
    public enum eSTATE
    {
        NONE,
        MAIN,
        INAPP_SHOP,
        INAPP_USER,
        POPUP_CLOSE,
        INAPP_SHOP_IN,
        INAPP_USER_IN
    }

    public void SetState(eSTATE _state)
    {
        m_state = _state;
    }

    /// <summary>
    /// Returns true only when no curtain Animation is playing. An empty curtain array counts as
    /// stopped, so a curtain transition finishes on the next frame.
    /// </summary>
    public bool IsCurtainAniStop()
    {
        for (int i = 0; i < curtain.Length; i++)
        {
            if (curtain[i].isPlaying)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Plays the named clip on each curtain; the curtain transitions in Update wait on these clips
    /// through IsCurtainAniStop.
    /// </summary>
    public void OpenCurtain()
    {
        for (int i = 0; i < curtain.Length; i++)
        {
            curtain[i].Play("in");
        }
    }
    public void CloseCurtain()
    {
        for (int i = 0; i < curtain.Length; i++)
        {
            curtain[i].Play("out");
        }
    }

    public void IdleCurtain()
    {
        for (int i = 0; i < curtain.Length; i++)
        {
            curtain[i].Play("idle");
        }
    }

    #region UI EVENT CALLBACKS
    /// <summary>
    /// Starts the return to the main scene, which Update opens once the curtain stops. CheckSave
    /// runs here, before the scene change.
    /// </summary>
    public void OnClick_back()
    {
        if (m_state != eSTATE.NONE)
        {
            return;
        }

        m_state = eSTATE.MAIN;
        OpenCurtain();
        GameInfoMgr.Instance.CheckSave();
    }

    /// <summary>
    /// Curtain-covered switch to the shop. Once the curtain stops, Update idles it and closes the
    /// user list if it is open.
    /// </summary>
    private void OnChange_Shop()
    {
        if (m_state != eSTATE.NONE)
        {
            return;
        }

        m_state = eSTATE.INAPP_SHOP;
        OpenCurtain();
        inappShop.Open();
    }

    /// <summary>
    /// Slide switch from the user list to the shop with no curtain. Update closes the user list
    /// when the shop's own animation ends.
    /// </summary>
    private void OnChange_Shop_inuser()
    {
        if (m_state != eSTATE.NONE)
        {
            return;
        }

        m_state = eSTATE.INAPP_SHOP_IN;
        userlist.ani.Play("out");
        inappShop.ani.Play("in");
        inappShop.Open();
    }

    /// <summary>
    /// Slide switch from the shop to the user list. Update closes the shop when the list's own
    /// animation ends.
    /// </summary>
    private void OnChange_User_inshop()
    {
        if (m_state != eSTATE.NONE)
        {
            return;
        }

        userlist.Open();
        inappShop.ani.Play("out");
        userlist.ani.Play("in");
        userlist.Open();
        m_state = eSTATE.INAPP_USER_IN;
    }

    /// <summary>
    /// Curtain-covered switch to the user list. Once the curtain stops, Update idles it and closes
    /// the shop if it is open.
    /// </summary>
    private void OnChange_User()
    {
        if (m_state != eSTATE.NONE)
        {
            return;
        }

        userlist.Open();
        m_state = eSTATE.INAPP_USER;
        OpenCurtain();
    }

    private void OnClick_ScreenShot()
    {
        screenShot.Open();
    }

    private void OnClick_SeedSpawn()
    {
    }

    /// <summary>
    /// Spends one sunshine only when the gauge allows it and clamps the count at 0. For example, 1
    /// becomes 0, and 0 would drop to -1 and is reset to 0.
    /// </summary>
    private void OnChange_UseSun()
    {
        if(!sunTimeGauage.isUseEnable)
        {
            return;
        }
        

        GameInfoMgr.Instance.gameData.sunshine--;
        if (GameInfoMgr.Instance.gameData.sunshine <= 0)
        {
            GameInfoMgr.Instance.gameData.sunshine = 0;
        }

        // Deactivating and then reactivating restarts the effect even while it is still showing.
        sunEffect.SetActive(false);
        sunEffect.SetActive(true);

        // Records the use in the collect data and flags that data for saving.
        GameInfoMgr.Instance.collectData.SunshineUp();
        GameInfoMgr.Instance.collectData.isNeedSave = true;

        //사운드
        SoundMgr.Instance.PlayEffectSound("sound/town_sunshine");
    }
    #endregion

    /// <summary>
    /// Waits for the end of the frame so the rendered screen is complete, then copies it into a
    /// screen-sized RGB24 texture. The texture is passed to the share intent and destroyed right
    /// after that call.
    /// </summary>
    IEnumerator PostScreenshot()
    {
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        AndroidSocialGate.StartShareIntent("LiberVember", Define.review_url,tex, "");
        Destroy(tex);
    }

    /// <summary>
    /// The capture coroutine starts only when the permission check passes.
    /// </summary>
    private void OnClick_Screen()
    {
        if (false == PermisstionsMgr.Instance.CheckPermission())
        {
            return;
        }

        StartCoroutine(PostScreenshot());
    }

    /// <summary>
    /// Hooks each assigned button, adding the click sound before the handler so the sound plays
    /// first; btnScreen and btnUseSun get no sound. It then activates startActiveList, hides both
    /// effects and turns off the sun gauge's auto mode. CheckLoad runs before any of this.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        GameBaseMgr.Instance.CheckLoad();

        if (null != btnBack)
        {
            btnBack.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnBack.onClick.AddListener(OnClick_back);
        }
        if (null != btnScreenShot)
        {
            btnScreenShot.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnScreenShot.onClick.AddListener(OnClick_ScreenShot);
        }
        if (null != btnInappShop)
        {
            btnInappShop.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappShop.onClick.AddListener(OnChange_Shop);
        }
        if (null != btnInappUser)
        {
            btnInappUser.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappUser.onClick.AddListener(OnChange_User);
        }

        if (null != btnInappShop_inuser)
        {
            btnInappShop_inuser.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappShop_inuser.onClick.AddListener(OnChange_Shop_inuser);
        }
        if (null != btnInappUser_inshop)
        {
            btnInappUser_inshop.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnInappUser_inshop.onClick.AddListener(OnChange_User_inshop);
        }
        
        if(null != btnScreen)
        {
            btnScreen.onClick.AddListener(OnClick_Screen);
        }



        if (null != btnUseSun)
        {
            btnUseSun.onClick.AddListener(OnChange_UseSun);
        }

        for (int i = 0; i < startActiveList.Length; i++)
        {
            startActiveList[i].SetActive(true);
        }
        seedSpawnEffect.SetActive(false);
        sunEffect.SetActive(false);
        sunTimeGauage.isAuto = false;

        UITutorialPopupDlg.Checking(transform, UITutorialPopupDlg.eSTATE.ROOM);

    }

	/// <summary>
	/// Starts with every panel closed and the curtain playing its out clip. The two shop/user swap
	/// buttons begin hidden.
	/// </summary>
	void Start () {

        screenShot.Close();
        userlist.Close();
        CloseCurtain();
        inappShop.Close();

        btnInappShop_inuser.gameObject.SetActive(false);
        btnInappUser_inshop.gameObject.SetActive(false);

        ResetSunsine();

        // Shows the collected count over the entity table size minus one. For example, 12
        // collected with 31 records gives "12/30".
        textCharCount.text = string.Format("{0}/{1}", GameInfoMgr.Instance.collectData.GetCollectCount(), TableMgr.Instance.entityTable.getRecordList.Count - 1);

        // The banner ad opens only when IsAdsHave returns false.
        if (false == InappMgr.Instance.IsAdsHave())
        {
            AdMgr.Instance.OpenBanner();
        }
    }

    /// <summary>
    /// Sets only the gauge speed to 0; the gauge amount is refreshed from sunshine every frame in
    /// Update.
    /// </summary>
    public void ResetSunsine()
    {
        sunTimeGauage.speed = 0;
    }

    /// <summary>
    /// Handles Escape first, then refreshes the gauge, advances the current transition and syncs
    /// the shop alarms.
    /// </summary>
    void Update()
    {
        ExitUpdate();

        sunTimeGauage.SetAmount(GameInfoMgr.Instance.gameData.sunshine);

        switch(m_state)
        {
            case eSTATE.MAIN:
                {
                    // The main scene is requested once, because the state drops to NONE in the
                    // same step.
                    if (IsCurtainAniStop())
                    {
                        m_state = eSTATE.NONE;
                        GameBaseMgr.Instance.OpenMainScene();
                    }
                }
                break;

            case eSTATE.INAPP_USER:
                {
                    if (IsCurtainAniStop())
                    {
                        IdleCurtain();
                        m_state = eSTATE.NONE;
                        if (inappShop.isOpen)
                        {
                            inappShop.Close();
                        }
                    }
                }
                break;

            case eSTATE.INAPP_SHOP:
                {
                    if (IsCurtainAniStop())
                    {
                        IdleCurtain();
                        m_state = eSTATE.NONE;
                        if (userlist.isOpen)
                        {
                            userlist.Close();
                        }
                    }
                }
                break;
            // Closes whichever panels are open once the curtain stops, without idling the curtain.
            case eSTATE.POPUP_CLOSE:
                {
                    if (IsCurtainAniStop())
                    {
                        if (inappShop.isOpen)
                        {
                            inappShop.Close();
                        }

                        if (userlist.isOpen)
                        {
                            userlist.Close();
                        }
                        m_state = eSTATE.NONE;
                    }
                }
                break;

            // The _IN states poll the incoming panel's own Animation rather than the curtain.
            case eSTATE.INAPP_SHOP_IN:
                {
                    if (!inappShop.ani.isPlaying)
                    {
                        userlist.Close();
                        m_state = eSTATE.NONE;
                    }
                }
                break;
            case eSTATE.INAPP_USER_IN:
                {
                    if (!userlist.ani.isPlaying)
                    {
                        inappShop.Close();
                        m_state = eSTATE.NONE;
                    }
                }
                break;
        }

        // Alarm objects are touched only when the first one's active flag differs from
        // IsCanBuyShop, so unchanged frames cost one check. Because of this check, alarmShop must
        // hold at least one entry.
        if (null != alarmShop)
        {
            bool isNew = GameInfoMgr.Instance.shopData.IsCanBuyShop();
            if (alarmShop[0].activeSelf != isNew)
            {
                for (int i = 0; i < alarmShop.Length; i++)
                {
                    alarmShop[i].SetActive(isNew);
                }
            }
        }
    }

    /// <summary>
    /// Escape handling runs in priority order: an open message box closes first; during a
    /// transition nothing happens; otherwise the shop closes, or else the user list closes. Each
    /// press handles one step.
    /// </summary>
    public void ExitUpdate()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }

        if (null != msgbox)
        {
            UIMsgBoxMgr.instance.CloseMsgBox(msgbox);
            return;
        }

        if (m_state != eSTATE.NONE)
        {
            return;
        }

        if (inappShop.isOpen)
        {
            inappShop.OnClick_Close();
            return;
        }

        if (userlist.isOpen)
        {
            userlist.OnClick_Close();
            return;
        }
    }

}
