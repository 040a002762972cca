/*
 * Builds the request to "integration/friendsScores" for one campaign and level. CreateRequest
 * stores the campaign's string form and wraps the request through Server.WrapRequest. It returns
 * null when Auth.currentAuth is null, so callers must handle that case. The JSON form carries a
 * "_t" type tag beside the two fields.
 */
using Boomlagoon.JSON;

public class LevelFriendScoresRequest : AbstractRequest {
	public string campaign;
	public int level;
	
	public LevelFriendScoresRequest() {
	}
	
	private LevelFriendScoresRequest( string campaign, int level) {
		this.campaign=campaign;
		this.level=level;
	}
	
	public static LevelFriendScoresRequest Deserialize( string s) {
		return DeserializeJson( Boomlagoon.JSON.JsonObject.Parse( s));
	}
	
	public static LevelFriendScoresRequest DeserializeJson( Boomlagoon.JSON.JsonObject source) {
		if( source==null)
			return null;
		
		LevelFriendScoresRequest request=new LevelFriendScoresRequest();
		request.campaign=source.GetString("campaign");
		// The level arrives as a long and is cast to int, so values outside int range wrap.
		request.level=(int) source.GetLong("level");
		return request;
	}
	
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	
	public Boomlagoon.JSON.JsonObject SerializeJson() {
		Boomlagoon.JSON.JsonObject ret=new Boomlagoon.JSON.JsonObject();
		ret.Add( "_t", "LevelFriendScoresRequest");
		if( campaign!=null)
			ret.Add( "campaign", campaign);
		// As with a null campaign, level 0 is omitted from the output.
		if( level!=0)
			ret.Add( "level", level);
		return ret;
	}
	
	public override string url { get {
		return "integration/friendsScores";
	} }
	
	public static AbstractRequest CreateRequest(Campaign campaign, int level) {
		if (Auth.currentAuth == null)
			return null;
		return Server.WrapRequest(new LevelFriendScoresRequest( campaign.ToString(), level));
	}
}
