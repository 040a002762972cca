/*
 * Builds the request for "game/getStars", which carries no fields of its own. DeserializeJson
 * checks only that the source is not null. GetGetStarsRequest passes a new instance through
 * Server.WrapRequest.
 */
using Boomlagoon.JSON;

public class GetStarsRequest : AbstractRequest {
	
	public GetStarsRequest() {
	}
	
	public static GetStarsRequest Deserialize( string s) {
		return DeserializeJson( Boomlagoon.JSON.JsonObject.Parse( s));
	}
	
	public static GetStarsRequest DeserializeJson( Boomlagoon.JSON.JsonObject source) {
		if( source==null)
			return null;
		
		GetStarsRequest drop=new GetStarsRequest();
		return drop;
	}
	
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	
	public Boomlagoon.JSON.JsonObject SerializeJson() {
		Boomlagoon.JSON.JsonObject ret=new Boomlagoon.JSON.JsonObject();
		// The "_t" entry names the request type and is the only key written.
		ret.Add( "_t", "GetStarsRequest");
		return ret;
	}
	
	public override string url { get {
		return "game/getStars";
	} }
	
	public static AbstractRequest GetGetStarsRequest() {
		return Server.WrapRequest(new GetStarsRequest());
	}
}
