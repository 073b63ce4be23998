/*
 * Sends the uuid and nickName to the server's user/login endpoint and reads the answer. Result 0
 * stores the returned token on HttpMgr and sends the userInfo request. Result 100 shows string
 * table text 52; any other result shows an error box with the raw code. A null reply or a body
 * GetData cannot turn into a dictionary does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Logs the signed-in player (uuid and nickname) in to the game server; the token it answers is
/// kept and the user info request follows at once.
/// </summary>
public class Http_Login : HttpBase
{
    /// <summary>
    /// Set by the caller before sending; GetWWW posts whatever it holds, empty included.
    /// </summary>
    public string nickName = string.Empty;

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

        // A reply without "result" reads as -1 and falls into the final error branch.
        long result = GetData(item, "result", -1L);

        if (result == 0)
        {
            HttpMgr.Instance.token = GetData(item, "token");
            // The token is stored before userInfo is sent, so that request is made after it is
            // set.
            HttpMgr.Instance.SendHttp(HttpMgr.Instance.userInfo);
        }
        else if (result == 100)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(52), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
        else
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("알수없는 에러 : " + result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
    }

    protected override WWW GetWWW()
    {
        string url = string.Format("{0}/user/login?", HttpMgr.Instance.getUrl);

        WWWForm form = new WWWForm();

        form.AddField("UUID", HttpMgr.Instance.uuid);
        form.AddField("nickName", nickName);

        return new WWW(url, form);
    }
}
