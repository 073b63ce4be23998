using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bug report from the options: the text, an optional reply email and the report type (the index
/// of the toggle that is on) go to the server through Http_bugAdd.
/// </summary>
public class UIBugDlg : UIBaseDlg
{
    public InputField inputDest = null;
    public InputField inputEmail = null;
    public Toggle[] toggleBugType = null;
    public Button btnSend = null;
    public Button btnClose = null;

    /// <summary>
    /// An empty text sends nothing; once sent, the text is cleared for the next report and the
    /// dialog closes.
    /// </summary>
    private void OnClick_Send()
    {
        if (HttpMgr.Instance.isConnecting)
            return;

        string dest = null != inputDest ? inputDest.text.Trim() : string.Empty;
        if (dest.Length == 0)
            return;

        Http_bugAdd bugAdd = HttpMgr.Instance.bugAdd;
        bugAdd.dest = dest;
        bugAdd.email = null != inputEmail ? inputEmail.text : string.Empty;
        bugAdd.BugType = 0;
        for (int i = 0; null != toggleBugType && i < toggleBugType.Length; i++)
        {
            if (toggleBugType[i].isOn)
            {
                bugAdd.BugType = i;
                break;
            }
        }

        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(bugAdd);
        if (null != inputDest)
            inputDest.text = string.Empty;
        Close();
    }

    void Awake()
    {
        if (null != btnSend)
        {
            btnSend.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnSend.onClick.AddListener(OnClick_Send);
        }
        if (null != btnClose)
        {
            btnClose.onClick.AddListener(SoundMgr.Instance.PlaySoundKey);
            btnClose.onClick.AddListener(Close);
        }
    }
}
