/*
 * Uploads the player's game, shop, collection and mission data as a form POST to the server's
 * user/saveData endpoint and reports the outcome in a message box. On result 0 it also stores the
 * server's saveTime in HttpMgr. Result 100 and any other code show their own messages, and a reply
 * that yields no dictionary is ignored. EndEvent closes the loading indicator after the base
 * handling.
 */
using UnityEngine;
using System.Collections.Generic;

public class Http_SaveGameData : HttpBase
{
    public Http_SaveGameData()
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

        // A missing result key defaults to -1, which falls into the unknown-error branch.
        long result = GetData(item, "result", -1L);

        if (result == 0)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(48), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
            HttpMgr.Instance.saveTime = GetData(item, "saveTime");
        }
        else if (result == 100)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(52), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
        else
        {
            // Shows the raw result code after a Korean "unknown error" label.
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("알수없는 에러 : " + result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
    }

    protected override void EndEvent()
    {
        base.EndEvent();

        // The loading indicator is closed only if the message box manager exists.
        if (null == MonoSingletonBase<UIMsgBoxMgr>.instance)
        {
            return;
        }

        MonoSingletonBase<UIMsgBoxMgr>.instance.CloseLoading();
    }

    protected override WWW GetWWW()
    {
        string url = string.Format("{0}/{1}", HttpMgr.Instance.getUrl, "user/saveData?");

        WWWForm form = new WWWForm();

        // GameUserID is the id Http_UserInfo stores on a successful reply; it tells the server
        // whose data is being saved.
        form.AddField("GameUserID", HttpMgr.Instance.GameUserID.ToString());
        form.AddField("gameData", XcSingleton<GameInfoMgr>.Instance.GetData_gameData());
        form.AddField("shopData", XcSingleton<GameInfoMgr>.Instance.GetData_shopdata());
        form.AddField("collectData", XcSingleton<GameInfoMgr>.Instance.GetData_collectdata());
        form.AddField("misstionData", XcSingleton<GameInfoMgr>.Instance.GetData_misstionData());
        return new WWW(url, form);
    }
}
