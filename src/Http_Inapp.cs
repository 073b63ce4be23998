using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records a store purchase (product id and receipt) on the server for the signed-in user.
/// </summary>
public class Http_Inapp : HttpBase
{
    public string productID = string.Empty;
    public string receipt = string.Empty;

    /// <summary>
    /// A recorded receipt shows nothing; the store flow tells the player about the purchase.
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

        if (result == 100)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(52), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
        else if (result != 0)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("알수없는 에러 : " + result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
    }

    /// <summary>
    /// Without a server login there is no user to record the receipt for, so nothing is sent.
    /// </summary>
    protected override WWW GetWWW()
    {
        if (false == HttpMgr.Instance.isInit)
        {
            return null;
        }

        string url = string.Format("{0}/inapp/add?", HttpMgr.Instance.getUrl);

        WWWForm form = new WWWForm();

        form.AddField("UUID", HttpMgr.Instance.uuid);
        form.AddField("GameUserID", HttpMgr.Instance.GameUserID.ToString());
        form.AddField("productID", productID);
        form.AddField("receipt", receipt);

        return new WWW(url, form);
    }
}
