/*
 * Parses the server's friends answer: each item of the "friends" array becomes a FriendInfo, in
 * order. A null object gives null, and a missing array gives an empty list.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The server's answer with the player's friends who play the game.
/// </summary>
public class GetFriendsResponse
{
	public List<FriendInfo> friends = new List<FriendInfo>();

	public static GetFriendsResponse Deserialize(string s)
	{
		return DeserializeJson(JsonObject.Parse(s));
	}

	public static GetFriendsResponse DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		GetFriendsResponse result = new GetFriendsResponse();
		JSONArray friends = source.GetArray("friends");
		if (friends != null)
		{
			foreach (JSONValue friend in friends)
			{
				// FriendInfo.DeserializeJson returns null for a null object, and that null is
				// added as it is.
				result.friends.Add(FriendInfo.DeserializeJson(friend.Obj));
			}
		}
		return result;
	}
}
