/*
 * Ad prompt dialog created from the UI/UIShowAdDlg prefab by the static OpenDlg, which returns the
 * component or null.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowAdDlg : MonoBehaviour
{
    public Button btnShow = null;
    public Button btnClose = null;

    #region [생성자 & 파괴자]

    public static UIShowAdDlg OpenDlg()
    {
        string resPath = "UI/UIShowAdDlg";

        // Created without a parent transform, unlike message boxes, which UIMsgBoxMgr places under
        // itself.
        var go = ResUtil.CreateGameObject(resPath);

        if (null == go)
            return null;

        var dlg = go.gameObject.GetComponent<UIShowAdDlg>();
        // A prefab missing this component is destroyed so no stray object remains.
        if (null == dlg)
        {
            GameObject.Destroy(go);
            Debug.LogError("UIShowAdDlg::OpenDlg()[null == UIShowAdDlg] : " + resPath);
            return null;
        }

        dlg.Open();

        return dlg;
    }
    #endregion
    public void Open()
    {
    }

    public void Close()
    {
    }

    private void OnClick_Show()
    {
    }

    void Awake()
    {
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClose.onClick.AddListener(Close);
        }

        if (null != btnShow)
        {
            btnShow.onClick.AddListener(OnClick_Show);
        }
    }
}
