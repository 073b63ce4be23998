using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the scroll lists: rows are created under listAttackParent and stacked downward, and
/// attachParent is the content whose height ResetList fits to the rows.
/// </summary>
public abstract class UIList : MonoBehaviour
{
    public GameObject attachParent;
    public GameObject listAttackParent;

    // Row height, gap between rows and the least content height.
    public float width = 100f;
    public float spacing = 0f;
    public float minWidth = 0f;

    protected List<UIListItem> m_itemList = new List<UIListItem>();

    // Removes every row.
    public abstract void Clear();

    // Fits the content to the rows.
    public abstract void ResetList();
}
