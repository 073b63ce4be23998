/*
 * Sends every post ID currently in HttpMgr.Instance.postInfo.postDataList, comma-joined with the
 * GameUserID, to post/receive and handles the reply. On result 0, each returned post is rewarded
 * through GiveReward, removed from that list by postID and summed up in one message box, and game
 * and collect data are saved once afterwards. Result 100 shows string table text 52, and any other
 * code shows a message carrying the number. A reply with no text or no parsed data changes
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Receives every post Http_PostInfo fetched: the server removes them and answers the ones it
/// gave, whose rewards are added and saved here.
/// </summary>
public class Http_PostReceive : HttpBase
{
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

        // A reply without a result reads as -1 and ends in the unknown-code message.
        long result = GetData(item, "result", -1L);

        if (result == 0)
        {
            List<PostData> _posts = HttpMgr.Instance.postInfo.postDataList;
            // Without a receiveList nothing is rewarded, but the data is still saved and a box
            // holding only the heading text opens.
            List<object> _list = item.ContainsKey("receiveList") ? item["receiveList"] as List<object> : null;
            StringBuilder sb = new StringBuilder();
            sb.Append(XcSingleton<TableMgr>.Instance.stringTable.GetText(59));

            for (int i = 0; null != _list && i < _list.Count; ++i)
            {
                PostData _post = new PostData(_list[i] as Dictionary<string, object>);
                GiveReward(_post);
                // Removing by ID leaves in the list any post the server did not return.
                _posts.RemoveAll((_search) => _search.postID == _post.postID);
                sb.AppendFormat("\n{0} : {1} {2}", _post.title, _post.rewardType, MathUtil.GetGoldString(_post.amount));
            }

            XcSingleton<GameInfoMgr>.Instance.gameData.Save();
            XcSingleton<GameInfoMgr>.Instance.collectData.Save();
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(sb.ToString(), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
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

    /// <summary>
    /// Gold and seed add their amount; a character post holds the entity record id.
    /// </summary>
    private void GiveReward(PostData _post)
    {
        // Any other reward type is ignored.
        switch (_post.rewardType)
        {
            case eREWARD_TYPE.gold:
                XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(_post.amount);
                break;
            case eREWARD_TYPE.seed:
                XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed(_post.amount);
                break;
            case eREWARD_TYPE.user:
                XcSingleton<GameInfoMgr>.Instance.collectData.AddCollectData((int)_post.amount);
                break;
        }
    }

    protected override WWW GetWWW()
    {
        string url = string.Format("{0}/post/receive?", HttpMgr.Instance.getUrl);

        List<PostData> _posts = HttpMgr.Instance.postInfo.postDataList;
        StringBuilder ids = new StringBuilder();
        // IDs 3 and 7 give 3,7, and an empty list sends an empty postIDs field.
        for (int i = 0; i < _posts.Count; ++i)
        {
            if (i > 0)
            {
                ids.Append(',');
            }
            ids.Append(_posts[i].postID);
        }

        WWWForm form = new WWWForm();

        form.AddField("GameUserID", HttpMgr.Instance.GameUserID.ToString());
        form.AddField("postIDs", ids.ToString());

        return new WWW(url, form);
    }
}
