/*
 * Home-shop slot for room level whose data refresh is empty, so Open only does the base open.
 * SetDisable tints the needed-seed text with the room dialog's gold_hohave_color when disabled and
 * gold_have_color otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIInappHomeSlot_roomlv : UIInappHomeSlot
{
    #region Public Inspector Members

    public Text textRoomlv;
    public Text textUsercount;
    public Text textNextRoomLv;
    public Text textNeedSeed;

    #endregion

    public UIInappHomeSlot_roomlv()
    {
    }    

    #region UI EVENT CALLBACKS

    public override void OnClick_Enter()
    {
        base.OnClick_Enter();
    }
    #endregion

    public override void Open()
    {
        base.Open();

        ResetData();
    }
    public override void SetDisable(bool _isDisable)
    {
        base.SetDisable(_isDisable);

        textNeedSeed.color =  _isDisable ? UIRoomDlg.instance.gold_hohave_color : UIRoomDlg.instance.gold_have_color;
    }
    public override void ResetData()
    {
    }
}
