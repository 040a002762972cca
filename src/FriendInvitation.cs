/// <summary>
/// Holds an invitation's invitedOn value and uid, and converts them to and from JSON text through
/// Boomlagoon's JsonObject. Deserialize parses a string and hands the object to DeserializeJson,
/// while Serialize renders the object built by SerializeJson.
/// </summary>
[System.Serializable]
public class FriendInvitation {
	public long invitedOn;
	public string uid;
	
	public FriendInvitation() {
	}
	
	public FriendInvitation( long ticks, string struid) {
		invitedOn=ticks;
		uid=struid;
	}
	
	public static FriendInvitation Deserialize( string s) {
		return DeserializeJson( Boomlagoon.JSON.JsonObject.Parse( s));
	}
	
	public static FriendInvitation DeserializeJson( Boomlagoon.JSON.JsonObject source) {
		if( source==null)
			return null;
		
		FriendInvitation drop=new FriendInvitation();
		drop.invitedOn=source.GetLong("invitedOn");
		drop.uid=source.GetString("uid");
		return drop;
	}
	
	public string Serialize() {
		return SerializeJson().ToString();
	}
	
	public Boomlagoon.JSON.JsonObject SerializeJson() {
		Boomlagoon.JSON.JsonObject ret=new Boomlagoon.JSON.JsonObject();
		// A zero invitedOn or a null uid is left out, so each key is written only when set.
		if( invitedOn!=0)
			ret.Add( "invitedOn", invitedOn);
		if( uid!=null)
			ret.Add( "uid", uid);
		return ret;
	}
}
