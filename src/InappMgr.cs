using System.Collections.Generic;
using Billing;

/// <summary>
/// In-app products over the billing store: prices, purchases, restore and the no-ads product.
/// The store here is a stand-in that answers every purchase unpaid.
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
        return StoreStandIn.IsBought(m_noAds);
    }

    /// <summary>
    /// The store's price text, empty for a product the store does not sell.
    /// </summary>
    public string GetCost(string _productId)
    {
        string price = StoreStandIn.GetPrice(_productId);
        return null == price ? string.Empty : price;
    }

    public void BuyProductID(string _productId)
    {
        // 결제되지 않으면 아무것도 지급하지 않는다.
        if (false == StoreStandIn.Purchase(_productId))
            return;

        CheckNoAds(new List<string> { _productId });
    }

    public void RestorePurchase()
    {
        CheckNoAds(StoreStandIn.Restore());
    }

    // An owned no-ads product takes the banner away at once.
    void CheckNoAds(List<string> _productIds)
    {
        if (_productIds.Contains(m_noAds))
        {
            AdMgr.Instance.CloseBanner();
        }
    }
}
