/*
 * Home-shop slot for a one-time event purchase tied to one shop table record. Open loads the
 * record once by shopIndex and then calls ResetData. Once any buy data exists for that record,
 * ResetData swaps the buy button for the completed image; it also fills the icon, description and
 * price. The record's buyValue picks which of two event product IDs is priced and, on click,
 * bought. Any other buyValue leaves the price text untouched and makes the click buy nothing.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;


public class UIInappHomeSlot_event : UIInappHomeSlot
{
    #region Public Inspector Members

    public int shopIndex;
    public Image icon;
    public Text textDest;
    public Text textMoney;
    public GameObject imgComplete;

    #endregion

    #region Non Public Members

    private ShopRecord m_shopRecord;
    private ShopSaveData m_saveData;

    #endregion

    public UIInappHomeSlot_event()
    {
    }

    public override void Open()
    {
        base.Open();

        // The record is cached after the first Open, so later opens reuse it without going back to
        // the table.
        if (null == m_shopRecord)
        {
            m_shopRecord = TableMgr.Instance.shopTable.GetRecord(shopIndex);
        }

        ResetData();
    }

    public override void ResetData()
    {
        base.ResetData();

        // Returns early when ResetData runs before Open has loaded the record, for example during
        // a home-list reset.
        if (null == m_shopRecord)
        {
            return;
        }

        m_saveData = GameInfoMgr.Instance.shopData.GetBuyData(m_shopRecord.index);
        if (null == m_saveData)
        {
            btnClick.gameObject.SetActive(true);
            imgComplete.SetActive(false);
        }
        else
        {
            btnClick.gameObject.SetActive(false);
            imgComplete.SetActive(true);
        }

        icon.sprite = ResUtil.LoadSprite(m_shopRecord.icon);
        textDest.text = m_shopRecord.GetDest(0);

        switch (m_shopRecord.buyValue)
        {
            case 1:
                textMoney.text = InappMgr.Instance.GetCost(InappMgr.Instance.getEvent_1);
                break;

            case 2:
                textMoney.text = InappMgr.Instance.GetCost(InappMgr.Instance.getEvent_2);
                break;
        }
    }

    void Start()
    {
    }


    #region UI EVENT CALLBACKS

    public override void OnClick_Enter()
    {
        base.OnClick_Enter();

        switch (m_shopRecord.buyValue)
        {
            case 1:
                InappMgr.Instance.BuyProductID(InappMgr.Instance.getEvent_1);
                break;

            case 2:
                InappMgr.Instance.BuyProductID(InappMgr.Instance.getEvent_2);
                break;
        }        
    }

    #endregion
}
