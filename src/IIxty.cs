/*
 * Interface for SKU lookup and for purchase and session logging; the SKU queries return nothing
 * and deliver their results through Action callbacks.
 */
using System.Collections.Generic;
using System.Collections.Specialized;


public interface IIxty
{
    void Init(string apiKey, string secretKey, bool isDebug = false, string endpoint = null);
    /// <summary>
    /// This overload takes default SKUs and no failure callback, while the next one takes a failure
    /// callback instead.
    /// </summary>
    void GetSuggestedSKUs(System.Action<OrderedDictionary> onSuccess, string[] defaultSKUs, string[] limitSKUs);
    void GetSuggestedSKUs(System.Action<OrderedDictionary> onSuccess, System.Action<string> onFailure, string[] limitSKUs);
    void GetAllSKUs(System.Action<Dictionary<string, string>> onSuccess, System.Action<string> onFailure, string[] limitSKUs = null);
    void LogPurchase(string sku, string orderId, long timestamp);
    void LogPurchase(string sku, string orderId);
    void LogSessionStart();
    void LogSessionEnd();
}
