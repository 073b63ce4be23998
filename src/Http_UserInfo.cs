/*
 * Fetches the current user's record with a GET request that carries HttpMgr's token in the
 * Authorization header. A result of 0 marks HttpMgr as initialized and copies in the user id,
 * server time and last save time. Any other result, including a missing one read as -1, shows an
 * unknown-error box.
 */
using UnityEngine;
using System.Collections.Generic;

public class Http_UserInfo : HttpBase
{
    public Http_UserInfo()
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

        switch (result)
        {
            case 0:
                HttpMgr.Instance.isInit = true;
                // The UserInfo value is narrowed to int, and it becomes -1 when the key is absent.
                HttpMgr.Instance.GameUserID = (int)GetData(item, "UserInfo", -1L);
                HttpMgr.Instance.SetServerTime(GetData(item, "time"));
                HttpMgr.Instance.saveTime = GetData(item, "saveTime");
                break;
            default:
                MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("알수없는 에러 : " + result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
                break;
        }
    }

    protected override WWW GetWWW()
    {
        string url = string.Format("{0}/user/", HttpMgr.Instance.getUrl);

        Dictionary<string, string> _headers = new Dictionary<string, string>();

        _headers["Authorization"] = HttpMgr.Instance.token;

        return new WWW(url, null, _headers);
    }
}
