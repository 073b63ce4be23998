/*
 * Vertical list of UIRoomShopItem rows for one shop type. Open builds the rows only the first
 * time, from every shop table record of that type; later opens just refresh the existing rows.
 * CreateItem places each new row one width below the previous one, and ResetList sizes the
 * container to fit all rows.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomShopList : UIList
{
    #region Non Public Members
    private UIRoomShopItem m_select_item;

    #endregion

    public UIRoomShopList()
    {
    }

    public void ResetData()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            m_itemList[i].ResetData();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public virtual void Open(eSHOP_TYPE _shopType)
    {
        gameObject.SetActive(true);

        // Once built, the list keeps its rows even when a different shop type is passed.
        if (m_itemList.Count > 0)
        {
            ResetData();
            return;
        }

        Clear();

        foreach (KeyValuePair<int, ShopRecord> pair in TableMgr.Instance.shopTable.getRecordList)
        {
            ShopRecord record = pair.Value;
            if (record.shop_type != _shopType)
            {
                continue;
            }

            CreateItem(record);
        }

        ResetList();
    }

    public override void Clear()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            if (null != m_itemList[i])
            {
                Destroy(m_itemList[i].gameObject);
            }
        }
        m_itemList.Clear();
    }

    public void CreateItem(ShopRecord _record)
    {
        GameObject ins = ResUtil.CreateGameObject("UI/UIRoomShopItem", listAttackParent.transform);

        if (null == ins)
        {
            return;
        }

        UIRoomShopItem item = ins.GetComponent<UIRoomShopItem>();
        item.Open(_record);
        // Rows are placed by their index before being added. For example, with width 120 the third
        // row (index 2) goes to y -240.
        item.transform.localPosition = new Vector2(0, -width * m_itemList.Count);
        m_itemList.Add(item);
    }

    public override void ResetList()
    {
        RectTransform rt = attachParent.GetComponent<RectTransform>();
        if (null == rt)
        {
            return;
        }

        // Height is the row count times width plus the gaps between rows, with minWidth as the
        // floor. For example, 3 rows with width 120 and spacing 10 give 380, and the container is
        // then shifted down by half of the excess over minWidth.
        float height = width * m_itemList.Count + spacing * (m_itemList.Count - 1);
        if (minWidth > height)
        {
            height = minWidth;
        }

        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

        Vector2 pos = new Vector3(0, 0);

        pos.y = -(height - minWidth) * 0.5f;
        rt.transform.localPosition = pos;
    }
}
