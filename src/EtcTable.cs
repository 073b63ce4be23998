using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Tuning values by key (etc.txt: index, value). Define reads them in its constructor.
/// </summary>
public class EtcTable
{
    Dictionary<int, string> m_dataList = new Dictionary<int, string>();

    public void Load(List<TableRow> _rows)
    {
        m_dataList.Clear();
        for (int i = 0; i < _rows.Count; ++i)
        {
            m_dataList[_rows[i].GetInt("index")] = _rows[i].GetString("value");
        }
    }

    public string GetData_str(int _key)
    {
        string vValue;
        if (false == m_dataList.TryGetValue(_key, out vValue))
        {
            Debug.LogError("EtcTable::GetData_str()[ no key : " + _key);
            return string.Empty;
        }
        return vValue;
    }

    /// <summary>
    /// A missing key or a value that is no number gives 0.
    /// </summary>
    public int GetData_int(int _key)
    {
        int vValue;
        if (false == int.TryParse(GetData_str(_key), NumberStyles.Integer, CultureInfo.InvariantCulture, out vValue))
        {
            return 0;
        }
        return vValue;
    }
}
