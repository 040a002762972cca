// Stands in for the Unibill billing plug-in (the app store's purchases): the store answers every purchase unpaid; only a test's own call may set one paid.
using System;
using System.Collections.Generic;

public static class Unibiller
{
    static readonly List<string> paidProducts = new List<string>();

    // Asks the store to buy productId; answered(productId, paid) runs with the store's answer.
    public static void initiatePurchase(string productId, Action<string, bool> answered)
    {
        bool paid = paidProducts.Remove(productId);
        answered(productId, paid);
    }

    // The store lists no prices: null for every product.
    public static string GetLocalizedPrice(string productId)
    {
        return null;
    }

    // Tests only: the next purchase of productId is paid.
    internal static void SetPaid(string productId)
    {
        paidProducts.Add(productId);
    }
}
