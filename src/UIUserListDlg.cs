using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Room user list panel; it slides against the shop dialog through ani ("in"/"out").
/// </summary>
public class UIUserListDlg : MonoBehaviour
{
    #region Public Inspector Members

    public Animation ani;
    public Button btnClose;

    #endregion

    public bool isOpen { get { return gameObject.activeSelf; } }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes with the room curtain; UIRoomDlg closes the panel when the curtain stops.
    /// </summary>
    public void OnClick_Close()
    {
        UIRoomDlg.instance.SetState(UIRoomDlg.eSTATE.POPUP_CLOSE);
        UIRoomDlg.instance.CloseCurtain();
    }

    private void Awake()
    {
        btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnClose.onClick.AddListener(OnClick_Close);
    }
}
