/*
 * Two requests for the server's "gcm/unregister" endpoint. Each CreateRequest returns null when
 * Auth.currentAuth is null; otherwise it returns the request wrapped by Server.WrapRequest.
 */
using UnityEngine;

public class UnregisterFCMRequest : AbstractRequest {
	
	public override string url { 
		get {
			return "gcm/unregister";
		}
	}
	
	public static AbstractRequest CreateRequest() {
		if(Auth.currentAuth == null) return null;
		
		return Server.WrapRequest(new UnregisterFCMRequest());
	}
}

public class UnregisterGCMRequest : AbstractRequest {
	
	public override string url { 
		get {
			return "gcm/unregister";
		}
	}
	
	public static AbstractRequest CreateRequest() {
		if(Auth.currentAuth == null) return null;
		
		return Server.WrapRequest(new UnregisterGCMRequest());
	}
}
