/*
 * Builds a hint for a stage level: how many more characters must be collected and which mushroom
 * and character shop items are linked to it, with items not yet bought highlighted. The text is
 * rebuilt whenever the game language changes.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UIStageLevelTalk : MonoBehaviour
{
    public Text textTalk = null;

    int m_index = 0;

    StringBuilder sb = new StringBuilder();

    private SystemLanguage m_language = SystemLanguage.Unknown;

    public void Open(int _index)
    {
        gameObject.SetActive(true);

        m_index = _index;

        // The open-check table is read two below _index, so level 5 reads entry 3; a missing entry
        // leaves count and both shop indices at 0.
        StageGroupOpenCheck _check = XcSingleton<Define>.Instance.GetStageGroupOpenCheck(_index - 2);

        int count = 0;
        int mushroom = 0;
        int user = 0;
        if (_check != null)
        {
            count = _check.collectCharCount;
            mushroom = _check.shop_meshroom_index;
            user = _check.shop_user_index;
        }

        // sb is reused between calls, so it is cleared first.
        sb.Length = 0;

        // count becomes the characters still needed: a requirement of 10 with 7 collected leaves
        // 3, while 12 collected gives -2 and selects the text without a count.
        count -= XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectCount();

        string _mushroom;
        string _user;

        var record = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(mushroom);
        if (record != null)
        {
            if (XcSingleton<GameInfoMgr>.Instance.shopData.IsBought_Index(eSHAPE_TYPE.MUSHROOM, mushroom))
            {
                _mushroom = record.GetName();
            }
            else
            {
                // Unbought items get a rich-text colour tag; a missing record yields an empty
                // name.
                _mushroom = string.Format("<color=#005020FF>{0}</color>", record.GetName());
            }
        }
        else
        {
            _mushroom = string.Empty;
        }

        record = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(user);
        if (record != null)
        {
            if (XcSingleton<GameInfoMgr>.Instance.shopData.IsBought_Index(eSHAPE_TYPE.CHAR, user))
            {
                _user = record.GetName();
            }
            else
            {
                _user = string.Format("<color=#005020FF>{0}</color>", record.GetName());
            }
        }
        else
        {
            _user = string.Empty;
        }

        if (count > 0)
        {
            sb.AppendFormat(XcSingleton<TableMgr>.Instance.stringTable.GetText(42), count, _mushroom, _user);
        }
        else
        {
            sb.AppendFormat(XcSingleton<TableMgr>.Instance.stringTable.GetText(83), _mushroom, _user);
        }

        textTalk.text = sb.ToString();

        m_language = XcSingleton<GameInfoMgr>.Instance.gameData.getLanguage;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getLanguage == m_language)
            return;

        Open(m_index);
    }
}
