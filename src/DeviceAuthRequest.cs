/*
 * Sends the device id as uid with source "device" to auth/device, adding platform and password to
 * the base JSON fields.
 */
using Boomlagoon.JSON;

// Authorizes the player by the device's own id.
public class DeviceAuthRequest : AuthRequest
{
	public string platform;
	public string password;

	public DeviceAuthRequest(string deviceId, string platform, string password) : base(deviceId, "device")
	{
		this.platform = platform;
		this.password = password;
	}

	public override string url
	{
		get { return "auth/device"; }
	}

	/// <summary>
	/// The base fields come first, so _t names this subclass.
	/// </summary>
	public override JsonObject SerializeJson()
	{
		JsonObject json = base.SerializeJson();
		json.Add("platform", platform);
		json.Add("password", password);
		return json;
	}
}
