/*
 * Builds an empty-bodied request for the save/load endpoint, wrapped by Server, but only when a
 * login session exists.
 */
using System;

[Serializable]
public class LoadSaveRequest : AbstractRequest
{
	public override string url { get { return "save/load"; } }

	public override string Serialize()
	{
		return "{}";
	}
		
	public static AbstractRequest CreateLoadSaveRequest()
	{
		// Without a current auth this returns null, so callers must check before sending.
		if (Auth.currentAuth == null) 
		{
			return null;
		}

		LoadSaveRequest request = new LoadSaveRequest();

		return Server.WrapRequest(request);
	}
}
