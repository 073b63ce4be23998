using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Camera drag sensitivity: the move and turn levels 0 to 4 (default 2) that
/// InputActionMgr.ResetDelta reads from "movedelta" and "rotDelta".
/// </summary>
public class UITouchMoveDlg : UIBaseDlg
{
    public const int maxLevel = 4;

    public Button btnMoveDown = null;
    public Button btnMoveUp = null;
    public Button btnRotDown = null;
    public Button btnRotUp = null;
    public Button btnClose = null;
    public Text textMove = null;
    public Text textRot = null;

    public override void Open()
    {
        base.Open();
        ResetText();
    }

    /// <summary>
    /// Shows the levels as 1 to 5.
    /// </summary>
    private void ResetText()
    {
        textMove.text = (ObscuredPrefs.GetInt("movedelta", 2) + 1).ToString();
        textRot.text = (ObscuredPrefs.GetInt("rotDelta", 2) + 1).ToString();
    }

    /// <summary>
    /// Steps the level within 0..maxLevel, saves it and rebuilds the drag rates at once.
    /// </summary>
    private void AddLevel(string _key, int _add)
    {
        int level = Mathf.Clamp(ObscuredPrefs.GetInt(_key, 2) + _add, 0, maxLevel);
        ObscuredPrefs.SetInt(_key, level);
        PlayerPrefs.Save();

        InputActionMgr.instance.ResetDelta();
        ResetText();
    }

    void Awake()
    {
        btnMoveDown.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnMoveDown.onClick.AddListener(() => AddLevel("movedelta", -1));
        btnMoveUp.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnMoveUp.onClick.AddListener(() => AddLevel("movedelta", 1));
        btnRotDown.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnRotDown.onClick.AddListener(() => AddLevel("rotDelta", -1));
        btnRotUp.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnRotUp.onClick.AddListener(() => AddLevel("rotDelta", 1));
        btnClose.onClick.AddListener(SoundMgr.Instance.PlaySoundKey);
        btnClose.onClick.AddListener(Close);
    }
}
