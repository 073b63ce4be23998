/*
 * Home-shop slot wrapping one UIRoomShopItem. Open binds it to the shop record at shopTableIdx,
 * which is 1 unless set in the inspector, and ResetData refreshes it when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIInappHomeSlot_shopDataLv : UIInappHomeSlot
{
    #region Public Inspector Members

    public UIRoomShopItem shopItem;
    public int shopTableIdx = 1;

    #endregion
    
    public UIInappHomeSlot_shopDataLv()
    {
    }

    public override void Open()
    {
        base.Open();

        shopItem.Open(TableMgr.Instance.shopTable.GetRecord(shopTableIdx));        
    }

    public override void ResetData()
    {
        base.ResetData();

        if (null != shopItem)
        {
            shopItem.ResetData();
        }
    }
}
