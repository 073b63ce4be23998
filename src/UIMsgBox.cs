/*
 * Fills a message-box prefab with text and wires its buttons, showing either a single centred OK
 * or an OK/Cancel pair; each wired button first asks UIMsgBoxMgr to destroy the box, then runs the
 * caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMsgBox : MonoBehaviour
{
    #region [Variable]

    public Button btnOk = null;
    public Button btnCancel = null;
    public Button btnCenterOk = null;
    public Text title = null;
    public Text text = null;

    public enum eBTN_TYPE
    {
        OK_BTN = 0,
        OK_CANCEL_BTN,
    }
    #endregion

    public void Open(eBTN_TYPE eBtnType, string strTitle, string strText, UnityEngine.Events.UnityAction _onOk, UnityEngine.Events.UnityAction _onCancel)
    {
        // Listeners are cleared first so reusing a box doesn't stack callbacks; btnOk is visible
        // only in OK_CANCEL_BTN mode, while btnCenterOk takes the OK role in OK_BTN mode and gets
        // the same _onOk.
        if (null != btnOk)
        {
            btnOk.onClick.RemoveAllListeners();
            btnOk.gameObject.SetActive(eBTN_TYPE.OK_CANCEL_BTN == eBtnType);

            btnOk.onClick.AddListener(Close);
            if (null != _onOk)
                btnOk.onClick.AddListener(_onOk);
        }

        if (null != btnCancel)
        {
            btnCancel.onClick.RemoveAllListeners();
            btnCancel.gameObject.SetActive(eBTN_TYPE.OK_CANCEL_BTN == eBtnType);

            btnCancel.onClick.AddListener(Close);
            if (null != _onCancel)
                btnCancel.onClick.AddListener(_onCancel);
        }

        if (null != btnCenterOk)
        {
            btnCenterOk.onClick.RemoveAllListeners();
            btnCenterOk.gameObject.SetActive(eBTN_TYPE.OK_CANCEL_BTN != eBtnType);

            btnCenterOk.onClick.AddListener(Close);
            if (null != _onOk)
                btnCenterOk.onClick.AddListener(_onOk);
        }

        text.text = strText;

        // A null title keeps whatever text the prefab already has.
        if (null != title && strTitle != null)
            title.text = strTitle;
    }

    protected void Close()
    {
        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseMsgBox(this);
    }
}
