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
		
		LevelFriendScoresRequest drop=new LevelFriendScoresRequest();
		drop.campaign=source.GetString("campaign");
		drop.level=(int) source.GetLong("level");
		return drop;
	}
	
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	
	public Boomlagoon.JSON.JsonObject SerializeJson() {
		Boomlagoon.JSON.JsonObject ret=new Boomlagoon.JSON.JsonObject();
		ret.Add( "_t", "LevelFriendScoresRequest");
		if( campaign!=null)
			ret.Add( "campaign", campaign);
		if( level!=0)
			ret.Add( "level", (long) level);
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
