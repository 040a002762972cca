using System.Collections.Generic;

// A request to the game server: the url it goes to, its body (Serialize) and the headers it is sent with.
public abstract class AbstractRequest
{
	public Dictionary<string, string> headers = new Dictionary<string, string>();

	// Null for a request that is only sent inside another one's array
	public virtual string url
	{
		get { return null; }
	}

	public virtual string Serialize()
	{
		return "{}";
	}

	public void AddHeader(string name, string value)
	{
		headers[name] = value;
	}
}
