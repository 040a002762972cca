class DeleteDataRequest : AbstractRequest {
	public override string url { get { return "account/deleteAccount"; } }

	public DeleteDataRequest () {}

	public static AbstractRequest CreateRequest() {
		var req = new DeleteDataRequest();
		return Server.WrapRequest(req);
	}
}
