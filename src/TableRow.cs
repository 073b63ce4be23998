/*
 * Load reads a text asset from Resources, and Parse turns it into rows. The first non-blank line
 * gives the column names, and each later line maps them to its cells, both trimmed. The getters
 * read a cell by column name and convert it with the invariant culture; the list getters split the
 * cell on '|' first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One record of a table text file: tab-separated columns named by the file's header row.
/// Lists hold one value per level separated by '|'.
/// </summary>
public class TableRow
{
    Dictionary<string, string> m_values = new Dictionary<string, string>();

    public IEnumerable<string> getKeys
    {
        get
        {
            return m_values.Keys;
        }
    }

    /// <summary>
    /// Reads Resources/Table/_name.txt.
    /// </summary>
    public static List<TableRow> Load(string _name)
    {
        TextAsset vAsset = Resources.Load<TextAsset>("Table/" + _name);
        return Parse(vAsset.text);
    }

    /// <summary>
    /// The first line is the header; empty lines are skipped.
    /// </summary>
    public static List<TableRow> Parse(string _text)
    {
        List<TableRow> vRows = new List<TableRow>();
        // Carriage returns are removed, so files with Windows line ends parse the same way.
        string[] vLines = _text.Replace("\r", string.Empty).Split('\n');
        string[] vHeader = null;

        for (int i = 0; i < vLines.Length; ++i)
        {
            if (vLines[i].Trim().Length == 0)
            {
                continue;
            }

            string[] vColumns = vLines[i].Split('\t');
            if (null == vHeader)
            {
                vHeader = vColumns;
                continue;
            }

            TableRow vRow = new TableRow();
            // A short line sets only the columns it has, and cells beyond the header are dropped.
            // A repeated column name keeps the later cell.
            for (int c = 0; c < vHeader.Length && c < vColumns.Length; ++c)
            {
                vRow.m_values[vHeader[c].Trim()] = vColumns[c].Trim();
            }
            vRows.Add(vRow);
        }
        return vRows;
    }

    public string GetString(string _key)
    {
        string vValue;
        if (m_values.TryGetValue(_key, out vValue))
        {
            return vValue;
        }
        // A missing column reads as empty, which GetBool treats as false but GetInt, GetFloat and
        // GetEnum reject with an exception.
        return string.Empty;
    }

    public int GetInt(string _key)
    {
        return int.Parse(GetString(_key), CultureInfo.InvariantCulture);
    }

    public float GetFloat(string _key)
    {
        return float.Parse(GetString(_key), CultureInfo.InvariantCulture);
    }

    public bool GetBool(string _key)
    {
        // Only the exact text 1 is true; true or 2 both read as false.
        return GetString(_key) == "1";
    }

    public T GetEnum<T>(string _key) where T : struct
    {
        // Enum names are matched case-sensitively.
        return (T)Enum.Parse(typeof(T), GetString(_key));
    }

    public List<int> GetIntList(string _key)
    {
        List<int> vList = new List<int>();
        foreach (string vValue in SplitList(_key))
        {
            vList.Add(int.Parse(vValue, CultureInfo.InvariantCulture));
        }
        return vList;
    }

    public List<float> GetFloatList(string _key)
    {
        List<float> vList = new List<float>();
        foreach (string vValue in SplitList(_key))
        {
            vList.Add(float.Parse(vValue, CultureInfo.InvariantCulture));
        }
        return vList;
    }

    string[] SplitList(string _key)
    {
        // Empty pieces are dropped, so 1||3 gives 1 and 3, and a missing column gives an empty
        // list.
        return GetString(_key).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
