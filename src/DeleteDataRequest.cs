/// <summary>
/// Builds a request for the "account/deleteAccount" endpoint and passes it through
/// Server.WrapRequest.
/// </summary>
class DeleteDataRequest : AbstractRequest {
	public override string url { get { return "account/deleteAccount"; } }

	public DeleteDataRequest () {}

	public static AbstractRequest CreateRequest() {
		return Server.WrapRequest(new DeleteDataRequest());
	}
}
