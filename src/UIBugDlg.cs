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

        string dest = inputDest.text.Trim();
        if (dest.Length == 0)
            return;

        Http_bugAdd bugAdd = HttpMgr.Instance.bugAdd;
        bugAdd.dest = dest;
        bugAdd.email = inputEmail.text;
        bugAdd.BugType = 0;
        for (int i = 0; i < toggleBugType.Length; i++)
        {
            if (toggleBugType[i].isOn)
            {
                bugAdd.BugType = i;
                break;
            }
        }

        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(bugAdd);
        inputDest.text = string.Empty;
        Close();
    }

    void Awake()
    {
        btnSend.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        btnSend.onClick.AddListener(OnClick_Send);
        btnClose.onClick.AddListener(SoundMgr.Instance.PlaySoundKey);
        btnClose.onClick.AddListener(Close);
    }
}
