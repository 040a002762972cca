/*
 * Builds push-notification registration requests carrying a client id, a platform code and a
 * messaging type, in two classes that differ only in the type constant and the "_t" name.
 * CreateRequest builds one, and the constructor reads the device platform. SerializeJson turns it
 * into JSON for the "gcm/registerv3" endpoint, and Deserialize reads that JSON back.
 */
using System;
using Boomlagoon.JSON;

public class RegisterGCMRequest : AbstractRequest {
	public string clientId;
	public string platform;
	public string type;
	public static string CloudMessagingType = "GCM";
	public RegisterGCMRequest() {}
	/// <summary>
	/// Maps the running Unity platform to the code sent to the server: an iOS player gives
	/// "APPLEIOS", Android gives "ANDROID", and anything else, such as the editor or a desktop
	/// build, gives "UNKNOWN".
	/// </summary>
	public RegisterGCMRequest(string clientId) {
		this.clientId = clientId;
		switch(UnityEngine.Application.platform) {
		case UnityEngine.RuntimePlatform.IPhonePlayer:
			platform = "APPLEIOS";
			break;
		case UnityEngine.RuntimePlatform.Android:
			platform = "ANDROID";
			break;
		default:
			platform = "UNKNOWN";
			break;
		}
		type = CloudMessagingType;
	}
	public static RegisterGCMRequest Deserialize(String s) {
		return DeserializeJson(JsonObject.Parse(s));
	}
	/// <summary>
	/// Returns null for a null source; it uses the parameterless constructor so no platform lookup
	/// happens while reading.
	/// </summary>
	public static RegisterGCMRequest DeserializeJson(JsonObject source) {
		if (source == null) {
			return null;
		}
		var instance = new RegisterGCMRequest();
		instance.clientId = source.GetString("clientId");
		instance.platform = source.GetString("platform");
		instance.type = source.GetString("type");
		return instance;
	}
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	public JsonObject SerializeJson() {
		var jsonObject = new JsonObject();
		// The "_t" entry names the concrete request class; null fields, as after the parameterless
		// constructor, are left out instead of being written as JSON nulls.
		jsonObject.Add("_t", "RegisterGCMRequest");
		if (clientId != null) {
			jsonObject.Add("clientId", clientId);
		}
		if (platform != null) {
			jsonObject.Add("platform", platform);
		}
		if (type != null) {
			jsonObject.Add("type", type);
		}
		return jsonObject;
	}
	public override string url { get { return "gcm/registerv3"; }}
	/// <summary>
	/// Returns null when Auth.currentAuth is null, so callers must check before sending; otherwise
	/// the new request is passed through Server.WrapRequest.
	/// </summary>
	public static AbstractRequest CreateRequest(string clientId) {
		if (Auth.currentAuth == null) {
			return null;
		}
		return Server.WrapRequest(new RegisterGCMRequest(clientId));
	}
}
public class RegisterFCMRequest : AbstractRequest {
	public string clientId;
	public string platform;
	public string type;
	/// <summary>
	/// Same fields and flow as RegisterGCMRequest; only this constant and the "_t" name differ, and
	/// it uses the same url.
	/// </summary>
	public static string CloudMessagingType = "FCM";
	public RegisterFCMRequest() {}
	public RegisterFCMRequest(string clientId) {
		this.clientId = clientId;
		switch(UnityEngine.Application.platform) {
		case UnityEngine.RuntimePlatform.IPhonePlayer:
			platform = "APPLEIOS";
			break;
		case UnityEngine.RuntimePlatform.Android:
			platform = "ANDROID";
			break;
		default:
			platform = "UNKNOWN";
			break;
		}
		type = CloudMessagingType;
	}
	public static RegisterFCMRequest Deserialize(String s) {
		return DeserializeJson(JsonObject.Parse(s));
	}
	public static RegisterFCMRequest DeserializeJson(JsonObject source) {
		if (source == null) {
			return null;
		}
		var instance = new RegisterFCMRequest();
		instance.clientId = source.GetString("clientId");
		instance.platform = source.GetString("platform");
		instance.type = source.GetString("type");
		return instance;
	}
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	public JsonObject SerializeJson() {
		var jsonObject = new JsonObject();
		jsonObject.Add("_t", "RegisterFCMRequest");
		if (clientId != null) {
			jsonObject.Add("clientId", clientId);
		}
		if (platform != null) {
			jsonObject.Add("platform", platform);
		}
		if (type != null) {
			jsonObject.Add("type", type);
		}
		return jsonObject;
	}
	public override string url { get { return "gcm/registerv3"; }}
	public static AbstractRequest CreateRequest(string clientId) {
		if (Auth.currentAuth == null) {
			return null;
		}
		return Server.WrapRequest(new RegisterFCMRequest(clientId));
	}
}
