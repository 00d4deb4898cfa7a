// Stand-in for the app store: every purchase answers PurchaseCanceled (unpaid) and a restore
// restores nothing, unless a test's own call has put the item in paidByTest.
using System.Collections.Generic;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseCanceled(string sku);
}

public static class PELDERIXInAppPurchases
{
    public static readonly HashSet<string> paidByTest = new HashSet<string>();

    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        if (paidByTest.Contains(sku)) listener.PurchaseSuccessful(sku);
        else listener.PurchaseCanceled(sku);
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        foreach (string sku in paidByTest) listener.PurchaseSuccessful(sku);
    }
}
