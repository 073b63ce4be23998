using System.Collections.Generic;
using Billing;

/// <summary>
/// In-app products over the billing store: prices, purchases, restore, the event packages and the
/// no-ads product.
/// </summary>
public class InappMgr : XcSingleton<InappMgr>
{
    string m_event_1 = "event_package_1";
    string m_event_2 = "event_package_2";
    string m_noAds = "remove_ads";

    public string getEvent_1 { get { return m_event_1; } }
    public string getEvent_2 { get { return m_event_2; } }

    /// <summary>
    /// True when the no-ads product is bought; then no banner or pop-up ad is shown.
    /// </summary>
    public bool IsAdsHave()
    {
        return Store.IsBought(m_noAds);
    }

    /// <summary>
    /// The store's price text, empty for a product the store does not sell.
    /// </summary>
    public string GetCost(string _productId)
    {
        string price = Store.GetPrice(_productId);
        return null == price ? string.Empty : price;
    }

    /// <summary>
    /// A paid purchase is given and its receipt recorded on the server.
    /// </summary>
    public void BuyProductID(string _productId)
    {
        // 결제되지 않으면 아무것도 지급하지 않는다.
        string receipt = Store.Purchase(_productId);
        if (null == receipt)
            return;

        CheckProducts(new List<string> { _productId });
        HttpMgr.Instance.inapp.productID = _productId;
        HttpMgr.Instance.inapp.receipt = receipt;
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.inapp);
    }

    public void RestorePurchase()
    {
        CheckProducts(Store.Restore());
    }

    // An owned event package is bought for the shop entry whose buyValue names it (1, 2 as the
    // event slots read it); an owned no-ads product takes the banner away at once.
    void CheckProducts(List<string> _productIds)
    {
        if (_productIds.Contains(m_noAds))
        {
            AdMgr.Instance.CloseBanner();
        }

        ShopDataManagement shopData = XcSingleton<GameInfoMgr>.Instance.shopData;
        bool isAdded = false;
        foreach (ShopRecord record in XcSingleton<TableMgr>.Instance.shopTable.getRecordList.Values)
        {
            if (record.buyType == eBUY_TYPE.cash && null == shopData.GetBuyData(record.index)
                && ((record.buyValue == 1 && _productIds.Contains(m_event_1)) || (record.buyValue == 2 && _productIds.Contains(m_event_2))))
            {
                shopData.AddBuyData(record.index);
                isAdded = true;
            }
        }
        if (false == isAdded)
        {
            return;
        }

        shopData.Save();
        if (null != MonoSingletonBase<UIRoomDlg>.instance && MonoSingletonBase<UIRoomDlg>.instance.inappShop.isOpen)
        {
            MonoSingletonBase<UIRoomDlg>.instance.inappShop.homeList.ResetData();
        }
    }
}
