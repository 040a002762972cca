/*
 * Request sent to the "wealth" endpoint; its JSON holds only the "_t" type tag, and
 * DeserializeJson just checks for null and returns a fresh instance.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;

public class ReportTransactionsRequest : AbstractRequest
{
    public ReportTransactionsRequest()
    {
    }
    
    public ReportTransactionsRequest(List<AbstractRequest> transactions)
    {
    }

    public static ReportTransactionsRequest Deserialize(string s)
    {
        JsonObject jsonObject = JsonObject.Parse(s);
        return DeserializeJson(jsonObject);   
    }

    static public ReportTransactionsRequest DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        var result = new ReportTransactionsRequest();
        return result;
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        var json = new JsonObject();
        json.Add("_t", "ReportTransactionsRequest");


        return json;
    }

    public override string url
    {
        get { return "wealth"; }
    }

    /// <summary>
    /// Builds the request from the given list and returns it after passing it through
    /// Server.WrapRequest, so callers get the wrapped AbstractRequest rather than this object.
    /// </summary>
    public static AbstractRequest GetReportTransactionsRequest(List<AbstractRequest> transactionsCopy)
    {
        var request = new ReportTransactionsRequest(transactionsCopy);
        return Server.WrapRequest(request);
    }
}
