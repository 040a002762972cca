/// <summary>
/// Builds a ping request with an empty JSON body, passed through Server.WrapRequest.
/// </summary>
public class PingRequest : AbstractRequest {
	public override string url { get { return "ping"; } }
	public PingRequest () {}

	public override string Serialize() {
		return "{}";
	}

	public static PingRequest GetPingRequest() {
		// The as cast yields null if WrapRequest returns something other than a PingRequest.
		return Server.WrapRequest(new PingRequest()) as PingRequest;
	}
}
