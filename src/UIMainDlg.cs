using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main scene: stage group and event starts, room, and the option dialog with the dialogs it opens
/// (language, touch move, bug report). Also starts the post check once the server login is done.
/// </summary>
public class UIMainDlg : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the option dialogs reach the main scene through it.
    /// </summary>
    public static UIMainDlg Instance = null;

    public Animation[] curtain = null;
    /// <summary>
    /// Button i starts stage group i + 1.
    /// </summary>
    public Button[] btnStageGroup = null;
    public Button btnEventStage = null;
    public Button btnRoom = null;
    public Button btnOption = null;

    public UIStageLevelTalk stageLevelTalk = null;
    public UIOptionDlg optionDlg = null;
    public UILanguageDlg languageDlg = null;
    public UITouchMoveDlg touchMoveDlg = null;
    public UIBugDlg bugDlg = null;

    /// <summary>
    /// A box kept here is closed first by the back key.
    /// </summary>
    public UIMsgBox msgbox = null;

    /// <summary>
    /// The curtain comes in behind the option dialog and goes out when it closes.
    /// </summary>
    public void OpenCurtain()
    {
        for (int i = 0; null != curtain && i < curtain.Length; i++)
        {
            curtain[i].Play("in");
        }
    }
    public void CloseCurtain()
    {
        for (int i = 0; null != curtain && i < curtain.Length; i++)
        {
            curtain[i].Play("out");
        }
    }

    /// <summary>
    /// An open group starts one of its maps; a locked one shows what it still needs.
    /// </summary>
    private void OnClick_StageGroup(int _group)
    {
        if (XcSingleton<GameInfoMgr>.Instance.IsOpenStageGroupIndex(_group))
        {
            GameBaseMgr.Instance.StartGame(XcSingleton<TableMgr>.Instance.mapTable.GetSelectMapRecord(_group));
            return;
        }

        if (null != stageLevelTalk)
            stageLevelTalk.Open(_group);
    }

    /// <summary>
    /// A fresh event chain starts with the first replay price again.
    /// </summary>
    private void OnClick_EventStage()
    {
        XcSingleton<Define>.Instance.replay_event_count = 1;
        GameBaseMgr.Instance.OpenEventStageScene(Define.eventStageIndex);
    }

    private void OnClick_Room()
    {
        GameBaseMgr.Instance.OpenRoomScene();
    }

    private void OnClick_Option()
    {
        if (optionDlg.isOpen)
            return;

        OpenCurtain();
        optionDlg.Open();
        if (null != optionDlg.ani)
            optionDlg.ani.Play("in");
    }

    void Awake()
    {
        Instance = this;

        GameBaseMgr.Instance.CheckLoad();
        // Coming back to the main menu a day after the last daily reward completes that mission.
        XcSingleton<GameInfoMgr>.Instance.misstionData.CheckDayReward();

        for (int i = 0; null != btnStageGroup && i < btnStageGroup.Length; i++)
        {
            int _group = i + 1;
            btnStageGroup[i].onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnStageGroup[i].onClick.AddListener(() => OnClick_StageGroup(_group));
        }
        if (null != btnEventStage)
        {
            btnEventStage.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnEventStage.onClick.AddListener(OnClick_EventStage);
        }
        if (null != btnRoom)
        {
            btnRoom.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnRoom.onClick.AddListener(OnClick_Room);
        }
        if (null != btnOption)
        {
            btnOption.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnOption.onClick.AddListener(OnClick_Option);
        }
    }

    void Start()
    {
        optionDlg.Close();
        languageDlg.Close();
        touchMoveDlg.Close();
        bugDlg.Close();
        if (null != stageLevelTalk)
            stageLevelTalk.Close();
        CloseCurtain();
    }

    void Update()
    {
        // Fetches the posts once after the server login so the option's post alarm can show.
        HttpMgr.Instance.CheckPost();

        ExitUpdate();
    }

    /// <summary>
    /// Back key: the kept message box first, then the topmost open dialog.
    /// </summary>
    public void ExitUpdate()
    {
        if (false == Input.GetKeyDown(KeyCode.Escape))
            return;

        if (null != msgbox)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.CloseMsgBox(msgbox);
            msgbox = null;
            return;
        }

        if (bugDlg.isOpen)
        {
            bugDlg.Close();
            return;
        }
        if (touchMoveDlg.isOpen)
        {
            touchMoveDlg.Close();
            return;
        }
        if (languageDlg.isOpen)
        {
            languageDlg.Close();
            return;
        }
        if (optionDlg.isOpen)
        {
            optionDlg.OnClick_Close();
        }
    }
}
