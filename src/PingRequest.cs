public class PingRequest : AbstractRequest {
	public override string url { get { return "ping"; } }
	public PingRequest () {}

	public override string Serialize() {
		return "{}";
	}

	public static PingRequest GetPingRequest() {
		var requestPromise = Server.WrapRequest(new PingRequest());
		return (object)requestPromise as PingRequest;
	}
}
