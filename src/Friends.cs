using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's friends who play the game, as the server gives them, and the gifts sent to them or asked of them.
/// </summary>
public static class Friends
{
	// seconds before the same gift goes to the same friend again
	private const int GiftTimeout = 24 * 60 * 60;

	private static List<FriendInfo> friends = new List<FriendInfo>();
	private static FriendInfo myInfo;

	public static bool IsFriendsSupported()
	{
		return Auth.HasLogedInWithPartner();
	}

	public static int GetFriendsCount()
	{
		return friends.Count;
	}

	public static FriendInfo GetMyInfo()
	{
		return myInfo;
	}

	public static void UpdateFriends(List<FriendInfo> newFriends)
	{
		if (newFriends == null)
		{
			Debug.LogWarning("No friends in the answer, keeping " + friends.Count);
			return;
		}
		friends = newFriends;
		Debug.Log("Friends: " + friends.Count);
	}

	/// <summary>
	/// Once the player is authorized with a partner login: the partner's friends are synced with the server, which answers
	/// with them, whether they play and are online (the partner's list is the game's own test friends here: no partner SDK runs).
	/// </summary>
	public static void LoadFriends()
	{
		if (IsFriendsSupported())
		{
			FriendsTest.SyncTestFriends();
		}
	}

	public static FriendInfo GetFriend(string uid)
	{
		return friends.Find(friend => friend.uid == uid);
	}

	public static void SetPlayerInfo(PrefsString playerName)
	{
		if (myInfo == null)
		{
			myInfo = new FriendInfo { uid = Auth.GetClientUid() };
		}
		myInfo.name = playerName;
		Server.SendPostRequest(Server.WrapRequest(new SyncMyInfoRequest(myInfo.name, myInfo.photo, null, 0, null)), null);
	}

	/// <summary>
	/// The friends (by uid) that may be sent this gift or asked for it now: they take messages and the gift's timers have run out.
	/// </summary>
	public static Dictionary<string, FriendInfo> GetFriendsCanRequest(GiftType giftType, bool ignoreTimers)
	{
		Dictionary<string, FriendInfo> result = new Dictionary<string, FriendInfo>();
		foreach (FriendInfo friend in friends)
		{
			if (friend.uid == null || result.ContainsKey(friend.uid) || !friend.allowMessages)
			{
				continue;
			}
			if (ignoreTimers || (IsEnded(friend.giftAfterTimer) && IsEnded(GetTimer(friend, GetSentGiftType(giftType)))))
			{
				result.Add(friend.uid, friend);
			}
		}
		return result;
	}

	public static void RequestGifts(List<FriendInfo> toFriends, GiftType giftType, Action onDone, string data)
	{
		SendGiftRequest(toFriends, giftType, onDone, data);
	}

	public static void SendGifts(List<FriendInfo> toFriends, Action onDone, string data)
	{
		SendGiftRequest(toFriends, GetSentGiftType(GiftType.SEND), onDone, data);
	}

	private static void SendGiftRequest(List<FriendInfo> toFriends, GiftType giftType, Action onDone, string data)
	{
		List<FriendInfo> sentTo = new List<FriendInfo>(toFriends);
		if (sentTo.Count == 0)
		{
			if (onDone != null) onDone();
			return;
		}
		Server.SendPostRequest(GiftRequest.GetGiftRequest(sentTo, giftType, string.Empty, data ?? string.Empty), (WWWRequest request) =>
		{
			foreach (FriendInfo friend in sentTo)
			{
				friend.giftTimers[giftType] = new RealTimer(GiftTimeout);
				friend.giftAfterTimer = new RealTimer(friend.giftAfter);
			}
			if (onDone != null) onDone();
		});
	}

	// Sending from the mass popup gives a life
	private static GiftType GetSentGiftType(GiftType giftType)
	{
		return giftType == GiftType.SEND ? GiftType.LIFE : giftType;
	}

	private static RealTimer GetTimer(FriendInfo friend, GiftType giftType)
	{
		RealTimer timer;
		return friend.giftTimers != null && friend.giftTimers.TryGetValue(giftType, out timer) ? timer : null;
	}

	private static bool IsEnded(RealTimer timer)
	{
		return timer == null || timer.IsEnded();
	}
}
