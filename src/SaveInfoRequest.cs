
/// <summary>
/// Builds a "save/info" request with an empty JSON body, but only when a current auth exists.
/// </summary>
public class SaveInfoRequest : AbstractRequest {
	public override string url { get { return "save/info"; } }

	public SaveInfoRequest () {}

	public override string Serialize() {
		return "{}";
	}

	public static AbstractRequest CreateSaveInfoRequest() {
		// Without an auth no request is built, so callers must handle null.
		if (Auth.currentAuth == null) {
			return null;
		}
		return Server.WrapRequest(new SaveInfoRequest());
	}
}
