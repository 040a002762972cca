using Boomlagoon.JSON;

// Authorizes the player with the game server by an id and where it comes from; the server answers a LoginToken.
public class AuthRequest : AbstractRequest
{
	public string uid;
	public string source;

	public AuthRequest(string uid, string source)
	{
		this.uid = uid;
		this.source = source;
	}

	public override string url
	{
		get { return "auth"; }
	}

	public override string Serialize()
	{
		return SerializeJson().ToString();
	}

	public virtual JsonObject SerializeJson()
	{
		JsonObject json = new JsonObject();
		json.Add("_t", GetType().Name);
		json.Add("uid", uid);
		json.Add("source", source);
		return json;
	}
}
