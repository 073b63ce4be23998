/*
 * Home page of the in-app shop. Open and ResetData forward to each slot in slotlist order, so
 * every slotlist entry must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIInappShop_home : UIBaseDlg
{
    #region Public Inspector Members

    public UIInappHomeSlot[] slotlist;

    #endregion

    public UIInappShop_home()
    {
    }

    public void ResetData()
    {
        for (int i = 0; i < slotlist.Length; i++)
        {
            slotlist[i].ResetData();
        }
    }

    public override void Open()
    {
        base.Open();

        for (int i = 0; i < slotlist.Length; i++)
        {
            slotlist[i].Open();
        }
    }
}
