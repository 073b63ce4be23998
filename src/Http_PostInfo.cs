using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One post waiting in the user's mailbox: a reward the server hands out.
/// </summary>
public class PostData
{
    public long postID;
    public string title;
    public eREWARD_TYPE rewardType;
    public long amount;

    /// <summary>
    /// The reward type travels as the enum's name, e.g. "gold".
    /// </summary>
    public PostData(Dictionary<string, object> _data)
    {
        postID = HttpBase.GetData(_data, "postID", 0L);
        title = HttpBase.GetData(_data, "title");
        System.Enum.TryParse(HttpBase.GetData(_data, "rewardType"), out rewardType);
        amount = HttpBase.GetData(_data, "amount", 0L);
    }
}

/// <summary>
/// Fetches the user's posts. When isOpenPostDlg is set the answer is shown and the player may
/// receive them all; HttpMgr.CheckPost clears it to only refresh the post alarm.
/// </summary>
public class Http_PostInfo : HttpBase
{
    public List<PostData> postDataList = new List<PostData>();
    public bool isOpenPostDlg = true;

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
            postDataList.Clear();
            List<object> _list = item.ContainsKey("postList") ? item["postList"] as List<object> : null;
            if (null != _list)
            {
                for (int i = 0; i < _list.Count; ++i)
                {
                    postDataList.Add(new PostData(_list[i] as Dictionary<string, object>));
                }
            }

            if (false == isOpenPostDlg)
            {
                return;
            }

            if (postDataList.Count == 0)
            {
                MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(57), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
                return;
            }

            // Text 58 takes {0} the post count; each post follows on its own line.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(XcSingleton<TableMgr>.Instance.stringTable.GetText(58), postDataList.Count);
            for (int i = 0; i < postDataList.Count; ++i)
            {
                sb.AppendFormat("\n{0} : {1} {2}", postDataList[i].title, postDataList[i].rewardType, MathUtil.GetGoldString(postDataList[i].amount));
            }
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(sb.ToString(), UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, OnEvent_Receive, null, null);
        }
        else if (result == 100)
        {
            if (isOpenPostDlg)
            {
                MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(52), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
            }
        }
        else if (isOpenPostDlg)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox("알수없는 에러 : " + result, UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
        }
    }

    private void OnEvent_Receive()
    {
        MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.postReceive);
    }

    /// <summary>
    /// The next request shows its answer again unless CheckPost clears the flag before it.
    /// </summary>
    protected override void EndEvent()
    {
        base.EndEvent();
        isOpenPostDlg = true;
    }

    protected override WWW GetWWW()
    {
        string url = string.Format("{0}/post/info?", HttpMgr.Instance.getUrl);

        WWWForm form = new WWWForm();

        form.AddField("GameUserID", HttpMgr.Instance.GameUserID.ToString());

        return new WWW(url, form);
    }
}
