using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Room shop dialog with three pages: home (ads, events, home items), mushrooms and characters.
/// It opens on the home page; the page buttons switch pages.
/// </summary>
public class UIInappShopDlg : MonoBehaviour
{
    #region Public Inspector Members

    public Animation ani;

    public UIInappShop_home homeList;
    public UIRoomShopList roomShopList_mushroom;
    public UIRoomShopList roomShopList_char;

    public Button btnHome;
    public Button btnMushroom;
    public Button btnChar;
    public Button btnClose;

    #endregion

    public bool isOpen { get { return gameObject.activeSelf; } }

    public void Open()
    {
        gameObject.SetActive(true);
        OnClick_Home();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes with the room curtain; UIRoomDlg closes the dialog when the curtain stops.
    /// </summary>
    public void OnClick_Close()
    {
        UIRoomDlg.instance.SetState(UIRoomDlg.eSTATE.POPUP_CLOSE);
        UIRoomDlg.instance.CloseCurtain();
    }

    private void OnClick_Home()
    {
        roomShopList_mushroom.Close();
        roomShopList_char.Close();
        homeList.Open();
    }

    private void OnClick_Mushroom()
    {
        homeList.Close();
        roomShopList_char.Close();
        roomShopList_mushroom.Open(eSHOP_TYPE.MUSHROOM);
    }

    private void OnClick_Char()
    {
        homeList.Close();
        roomShopList_mushroom.Close();
        roomShopList_char.Open(eSHOP_TYPE.CHAR);
    }

    private void Awake()
    {
        btnHome.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnHome.onClick.AddListener(OnClick_Home);
        btnMushroom.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnMushroom.onClick.AddListener(OnClick_Mushroom);
        btnChar.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnChar.onClick.AddListener(OnClick_Char);
        btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnClose.onClick.AddListener(OnClick_Close);
    }
}
