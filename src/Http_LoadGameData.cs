using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Loads the user's last server save and replaces the local game, shop, collect and mission data
/// with it, then writes the save files.
/// </summary>
public class Http_LoadGameData : HttpBase
{
    /// <summary>
    /// Result 0 replaces the data, 1 means nothing was saved yet, 100 an unknown user.
    /// </summary>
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
            // Each section arrives as the JSON string that Http_SaveGameData sent.
            GameInfoMgr info = XcSingleton<GameInfoMgr>.Instance;
            info.gameData.SetData(Json.Deserialize(GetData(item, "gameData")) as Dictionary<string, object>);
            info.shopData.SetData(Json.Deserialize(GetData(item, "shopData")) as Dictionary<string, object>);
            info.collectData.SetData(Json.Deserialize(GetData(item, "collectData")) as Dictionary<string, object>);
            info.misstionData.SetData(Json.Deserialize(GetData(item, "misstionData")) as Dictionary<string, object>);
            info.Save();

            // Without a save time the last one known stays, as the load button shows it.
            string _saveTime = GetData(item, "saveTime");
            if (_saveTime.Length > 0)
            {
                HttpMgr.Instance.saveTime = _saveTime;
            }
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(55), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
        else if (result == 1)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(56), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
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
        string url = string.Format("{0}/user/loadData?", HttpMgr.Instance.getUrl);

        WWWForm form = new WWWForm();

        form.AddField("GameUserID", HttpMgr.Instance.GameUserID.ToString());

        return new WWW(url, form);
    }
}
