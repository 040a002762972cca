/*
 * Keeps a queue of Transaction objects and converts it to and from JSON under a "_t" tag of
 * TransactionContainer, and the queue size is reported as the count of unreported transactions.
 * Each entry is serialized and parsed through Transaction's own SerializeJson and DeserializeJson.
 */
using UnityEngine;
using System;
using Boomlagoon.JSON;
using Random = System.Random;
using System.Collections.Generic;

public class TransactionContainer: RequestDecoder<TransactionContainer>
{
    /// <summary>
    /// Starts empty, so a new container, or one parsed from JSON without a transactionQueue array,
    /// reports a count of 0.
    /// </summary>
    public List<Transaction> transactionQueue = new List<Transaction>();
    public TransactionContainer()
    {
    }

    public static TransactionContainer Deserialize(string s)
    {
        JsonObject jsonObject = JsonObject.Parse(s);
        return DeserializeJson(jsonObject);   
    }

    static public TransactionContainer DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        var result = new TransactionContainer();
        var transactionQueueArray = source.GetArray("transactionQueue");
        if (transactionQueueArray != null)
        {
            result.transactionQueue = new List<Transaction>();
            foreach (JSONValue jsonValue in transactionQueueArray)
            {
                // Each element's Obj goes to Transaction.DeserializeJson, and its result is added
                // as is, keeping queue order.
                Transaction data = Transaction.DeserializeJson(jsonValue.Obj);
                result.transactionQueue.Add(data);
            }
        }
        result.OnDeserialized();
        return result;
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        var json = new JsonObject();
        json.Add("_t", "TransactionContainer");
        if (this.transactionQueue != null)
        {
            var transactionQueueArray = new JSONArray();
            foreach (Transaction item in this.transactionQueue)
            {
                // Null entries are written as JSON null instead of being dropped, so positions in
                // the array match the queue.
                if (item != null)
                    transactionQueueArray.Add(item.SerializeJson());
                else
                    transactionQueueArray.Add(new JSONValue((JsonObject)null));
            }
            json.Add("transactionQueue", transactionQueueArray);
        }

        return json;
    }

    public int GetUnreportedTransactionsCount() {
        return transactionQueue.Count;
    }
}
