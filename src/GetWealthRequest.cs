/*
 * Builds a request with no body fields aimed at the "wealth/info" url. SerializeJson writes only
 * the "_t" type tag, and CreateWealthRequest passes a new instance through Server.WrapRequest and
 * returns the wrapped result.
 */
using Boomlagoon.JSON;

public class GetWealthRequest : AbstractRequest {
	public GetWealthRequest() {
	}
	
	public static GetWealthRequest Deserialize(string s) {
		return DeserializeJson(JsonObject.Parse(s));
	}
	
	public static GetWealthRequest DeserializeJson(JsonObject source) {
		if (source == null) {
			return null;
		}
		
		// Any non-null JSON gives the same empty request, because no keys are read.
		GetWealthRequest ret = new GetWealthRequest();
		return ret;
	}
	
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	
	public JsonObject SerializeJson() {
		JsonObject ret = new JsonObject ();
		
		ret.Add("_t", "GetWealthRequest");
		return ret;
	}
	
	public override string url { get { return "wealth/info"; } }
	
	public static AbstractRequest CreateWealthRequest() {
		return Server.WrapRequest (new GetWealthRequest ());
	}
}
