/*
 * Sends a bug report (device UUID, the dest text, a type code and an email) as a form POST to
 * bug/add, then shows a message box for the reply. Results 0, 1 and 100 each map to their own
 * string-table message. Callers fill the public fields before the request is built, and EndEvent
 * closes the loading indicator after the base handling.
 */
using UnityEngine;
using System.Collections.Generic;

public class Http_bugAdd : HttpBase
{
    /// <summary>
    /// Sent as an integer form field; the codes it may take are not checked here.
    /// </summary>
    public int BugType;
    public string dest  = string.Empty;
    public string email = string.Empty;

    public Http_bugAdd()
    {
    }

    protected override void ReceiveData(WWW _www)
    {
        if (null == _www.text)
        {
            return;
        }

        Dictionary<string, object> item = GetData(_www.text);

        if (null == item)
        {
            return;
        }

        long result = GetData(item, "result", -1L);

        if (result == 0)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(54), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
        else if (result == 100)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(52), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
        else if (result == 1)
        {
            // Any result other than 0, 100 or 1, including a missing result read as -1, shows no
            // message at all, although EndEvent still closes the loading indicator.
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(53), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
    }

    protected override void EndEvent()
    {
        base.EndEvent();

        if (null == MonoSingletonBase<UIMsgBoxMgr>.instance)
        {
            return;
        }

        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }

    protected override WWW GetWWW()
    {
        string url = string.Format("{0}/bug/add?", HttpMgr.Instance.getUrl);

        WWWForm form = new WWWForm();

        form.AddField("UUID", HttpMgr.Instance.uuid);
        form.AddField("dest", dest);
        form.AddField("BugType", BugType);
        form.AddField("email", email);

        return new WWW(url, form);
    }
}
