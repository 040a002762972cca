/*
 * Request for one game's custom prices, whose URL carries gameId as its only query parameter;
 * CreateRequest just wraps the constructor.
 */
using UnityEngine;

public class CustomPricesRequest : AbstractRequest
{
	public string gameId;

	public CustomPricesRequest (string gameId) {
		this.gameId = gameId;
	}

	public override string url {
		get {
			return "customPrices/get?"
				+ "gameId=" + gameId;
		}
	}

    public static AbstractRequest CreateRequest(string gameId)
    {
        return new CustomPricesRequest(gameId);
    }
}
