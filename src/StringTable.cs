using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by id (string.txt: index, then one column per language named like SystemLanguage, e.g.
/// Korean, English). "\n" in a text is a line break.
/// </summary>
public class StringTable
{
    Dictionary<int, Dictionary<SystemLanguage, string>> m_textList = new Dictionary<int, Dictionary<SystemLanguage, string>>();

    public void Load(List<TableRow> _rows)
    {
        m_textList.Clear();
        for (int i = 0; i < _rows.Count; ++i)
        {
            Dictionary<SystemLanguage, string> vTexts = new Dictionary<SystemLanguage, string>();
            foreach (string vKey in _rows[i].getKeys)
            {
                SystemLanguage vLanguage;
                if (Enum.TryParse<SystemLanguage>(vKey, out vLanguage))
                {
                    vTexts[vLanguage] = _rows[i].GetString(vKey).Replace("\\n", "\n");
                }
            }
            m_textList[_rows[i].GetInt("index")] = vTexts;
        }
    }

    /// <summary>
    /// The text in the game's language (gameData.getLanguage); a language the table lacks gets the
    /// English text. An unknown id gives an empty string.
    /// </summary>
    public string GetText(int _id)
    {
        Dictionary<SystemLanguage, string> vTexts;
        if (false == m_textList.TryGetValue(_id, out vTexts))
        {
            Debug.LogError("StringTable::GetText()[ no id : " + _id);
            return string.Empty;
        }

        string vText;
        if (vTexts.TryGetValue(XcSingleton<GameInfoMgr>.Instance.gameData.getLanguage, out vText) && vText.Length > 0)
        {
            return vText;
        }
        if (vTexts.TryGetValue(SystemLanguage.English, out vText))
        {
            return vText;
        }
        return string.Empty;
    }
}
