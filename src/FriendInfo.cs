using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// A friend of the player who plays the game too, as the server knows them, with the timers of the gifts between them.
/// </summary>
public class FriendInfo
{
	public string uid;
	public string name;
	public string lastName;
	public string photo;
	public bool online;
	public bool allowMessages = true;
	// seconds before any next gift to this friend
	public int giftAfter;
	public RealTimer giftAfterTimer;
	public Dictionary<GiftType, RealTimer> giftTimers = new Dictionary<GiftType, RealTimer>();
	public FriendInfoResponse friendInfoResponse;

	public static FriendInfo DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		FriendInfo result = new FriendInfo();
		result.uid = source.GetString("uid");
		result.name = source.GetString("name");
		result.lastName = source.GetString("lastName");
		result.photo = source.GetString("photo");
		result.online = source.GetBoolean("online");
		result.allowMessages = source.GetBoolean("allowMessages");
		result.giftAfter = (int)source.GetLong("giftAfter");
		result.giftAfterTimer = new RealTimer(result.giftAfter);
		return result;
	}

	public string GetFullName()
	{
		return string.IsNullOrEmpty(lastName) ? name : name + " " + lastName;
	}
}
