/*
 * Builds random fake friend and campaign data and sends a sync for one fixed test friend.
 * GetRandomFriendInfos makes eight FriendInfo objects, the first with a fixed uid and names.
 * GetRandomFriendInfosDictionary keys them by uid and then calls SyncTestFriends, so each read of
 * the dictionary also hands a request to Server.SendPostRequestArray. The static callbacks log the
 * result. On success they decode the reply and pass its friend list to Friends.UpdateFriends.
 * Random values come from the int overload of UnityEngine.Random.Range, which excludes its upper
 * bound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class FriendsTest
{
    /// <summary>
    /// Levels 1 to 7 each get a score from -100 to 199, and level 7 is marked as the last level.
    /// </summary>
    private static CampaignInfo GetRandomCampaignInfo()
    {
        CampaignInfo campaignInfo = new CampaignInfo();

        campaignInfo.lastLevel = 7;

        campaignInfo.levelScores = new Dictionary<int, int>()
        {
            {1, UnityEngine.Random.Range(-100, 200) },
            {2, UnityEngine.Random.Range(-100, 200) },
            {3, UnityEngine.Random.Range(-100, 200) },
            {4, UnityEngine.Random.Range(-100, 200) },
            {5, UnityEngine.Random.Range(-100, 200) },
            {6, UnityEngine.Random.Range(-100, 200) },
            {7, UnityEngine.Random.Range(-100, 200) }
        };

        return campaignInfo; 
    }

    /// <summary>
    /// Wraps the per-campaign map from GetRandomCampaignsInfo in a LevelsStatus.
    /// </summary>
    private static LevelsStatus GetRandomCampaignsStatus()
    {
        LevelsStatus levelsStatus = new LevelsStatus();
        levelsStatus.levels = GetRandomCampaignsInfo();

        return levelsStatus;
    }

    /// <summary>
    /// Passed to WWWRequestEncoder.DecodeResponse as the parser for the response body.
    /// </summary>
    static Func<string, GetFriendsResponse> deserializeFriendsResponse = GetFriendsResponse.Deserialize;
    static Action<WWWRequest> onSyncFriendsDone = (WWWRequest request) =>
    {
        Debug.Log("Sync my friends done");
        GetFriendsResponse friendsResponse = WWWRequestEncoder.DecodeResponse<GetFriendsResponse>(request, deserializeFriendsResponse); //Decode response
        // A null decode result sends null, not an empty list, to UpdateFriends.
        Friends.UpdateFriends(friendsResponse != null ? friendsResponse.friends : null);
    };

    /// <summary>
    /// Failure only logs and never calls UpdateFriends.
    /// </summary>
    static Action<WWWRequest> onSyncFriendsFailed = (WWWRequest request) =>
    {
        Debug.Log("SyncFriendsRequest Failed");
    };

    /// <summary>
    /// Makes one entry per value from Enum.GetValues, and each entry gets its own random
    /// CampaignInfo.
    /// </summary>
    public static Dictionary<Campaign, CampaignInfo> GetRandomCampaignsInfo()
    {
        Dictionary<Campaign, CampaignInfo> campaignsInfo = new Dictionary<Campaign, CampaignInfo>();

        foreach(Campaign campaign in Enum.GetValues(typeof(Campaign)))
        {
            CampaignInfo campaignInfo = GetRandomCampaignInfo();
            campaignsInfo.Add(campaign, campaignInfo);
        }
        return campaignsInfo;
        
    }

    /// <summary>
    /// Copies the friend's names with " - R" appended. Lives are random from 0 to 4, rating from 0
    /// to 1999, and campaign progress is random; online is always true.
    /// </summary>
    public static FriendInfoResponse GetRandomFriendInfoResponse(FriendInfo friend)
    {
        return new FriendInfoResponse()
        {
            name = friend.name + " - R",
            lastName = friend.lastName + " - R",
            online = true,
            livesAmount = UnityEngine.Random.Range(0, 5),
            rating = UnityEngine.Random.Range(0, 2000),
            campaigns = GetRandomCampaignsStatus()
        };
    }

    public static Dictionary<string, FriendInfo> GetRandomFriendInfosDictionary()
    {
        List<FriendInfo> friendInfos = GetRandomFriendInfos();

        Dictionary<string, FriendInfo> dictionary = new Dictionary<string, FriendInfo>();

        foreach(FriendInfo friend in friendInfos)
        {
            // Random uids come from at most 1000 distinct keys, so friends can collide. The first
            // friend with a given uid is kept and later ones are dropped, which leaves at most
            // eight entries. The fixed test friend comes first, so it is always kept.
            if(!dictionary.ContainsKey(friend.uid))
            {
                dictionary.Add(friend.uid, friend);
            }
        }

        // Side effect: every call also starts a sync of the fixed test friend.
        SyncTestFriends();

        return dictionary;
    }

    public static string GenerateRandomUID()
    {
        // The key is a whole number from 0 to 999 as text, so only 1000 distinct inputs reach
        // Sha1ToBase64.
        string key = UnityEngine.Random.Range(0, 1000).ToString();

        string uid = Encryption.Sha1ToBase64(key);


        return uid;
        
    }

    public static FriendInfo GetRandomFriendInfo()
    {
        string name = GenerateRandomName();
        string lastName = GenerateRandomLastName();

        // The friend and its nested response share the same random names. The response's other
        // data is fixed: FirstCampaign only, with levels 1 to 5 scoring 100 per level (level 3
        // gives 300).
        FriendInfo friend = new FriendInfo()
        {
            name = name,
            lastName = lastName,
            online = true,
            photo = GenerateRandomPhoto(),
            uid = GenerateRandomUID(),
            giftTimers = new Dictionary<GiftType, RealTimer>()
            {
                { GiftType.GIFT, new RealTimer(5) },
                { GiftType.LIFE, new RealTimer(6) },
                { GiftType.UNLOCK, new RealTimer(7) }
            },
            giftAfter = 4,
            giftAfterTimer = new RealTimer(4),
            allowMessages = true,
            friendInfoResponse = new FriendInfoResponse()
            {
                name = name,
                lastName = lastName,
                livesAmount = 4,
                online = true,
                rating = 1344,
                campaigns = new LevelsStatus()
                {
                    levels = new Dictionary<Campaign, CampaignInfo>()
                    {
                        {
                            Campaign.FirstCampaign,
                            new CampaignInfo()
                            {
                                lastLevel = 5,
                                levelScores = new Dictionary<int, int>()
                                {
                                    {1, 100 },
                                    {2, 200 },
                                    {3, 300 },
                                    {4, 400 },
                                    {5, 500 }
                                }
                            }
                        }
                    }

                }
            }
        };

        return friend;
    }

    public static string GetSyncFriendsString()
    {
        // Holds the same uid, name, photo and lastName that SyncTestFriends assigns, as a
        // one-element JSON array.
        return "[{\"uid\":\"3f2a9c1e7b4d6058a1c2e3f4a5b6c7d8e9f0a1b2\",\"name\":\"Testuser\",\"photo\":\"http://photos.example/test_user.jpg\",\"lastName\":\"Sampleton\"}]";
    }



    public static void SyncTestFriends()
    {
        List<AbstractRequest> list = new List<AbstractRequest>();

        // Only the uid, name and photo of this friend reach SyncFriend, and all three are
        // overwritten below with fixed values.
        FriendInfo friend = GetRandomFriendInfo();
        friend.uid = "3f2a9c1e7b4d6058a1c2e3f4a5b6c7d8e9f0a1b2";
        friend.name = "Testuser";
        friend.lastName = "Sampleton";
        friend.photo = "http://photos.example/test_user.jpg";



        list.Add(new SyncFriend(friend.uid, friend.name, friend.photo, string.Empty, null));


        // Sends the one-item list with both static callbacks; the request factory is given null.
        Server.SendPostRequestArray(SyncFriendsRequest.CreateSyncFriendsRequest(null), list, onSyncFriendsDone, onSyncFriendsFailed);
            
    }

    public static string GenerateRandomName()
    {
        List<string> names = new List<string>()
        {
            "David",
            "Carol",
            "Michael",
            "Richard",
            "Michael",
            "Michelle",
            "Patricia",
            "James",
            "Sandra",
            "Nancy",
            "Elizabeth",
            "Michael",
            "Richard",
            "William",
            "Deborah"
        };

        // Count as the exclusive bound keeps the index in range. Repeated names weigh the draw: a
        // name in three of fifteen slots comes up one time in five.
        return names[UnityEngine.Random.Range(0, names.Count)];
    }

    public static string GenerateRandomLastName()
    {
        List<string> lastNames = new List<string>()
        {
            "Walker",
            "Miller",
            "Flores",
            "Jackson",
            "Lopez",
            "Morgan",
            "Gonzalez",
            "Robinson",
            "Hill",
            "Jenkins",
            "Jordan",
            "Watson",
            "Wallace",
            "Gray",
            "Williams"
        };

        // Count as the exclusive bound keeps every index inside the list.
        return lastNames[UnityEngine.Random.Range(0, lastNames.Count)];
    }


    public static string GenerateRandomPhoto()
    {
        List<string> photos = new List<string>()
        {
            "https://photos.example/profile/photo1.jpg",
            "https://photos.example/profile/photo2.jpg",
            "https://photos.example/profile/photo3.jpg",

            "https://photos.example/profile/photo4.jpg",
            "https://photos.example/profile/photo5.jpg",
            "https://photos.example/profile/photo6.jpg",

            "https://photos.example/profile/photo7.jpg",
            "https://photos.example/profile/photo8.jpg",
            "http://photos.example/test_user.jpg"
        };

        // The last entry is the photo that SyncTestFriends uses, so a random friend can share it.
        return photos[UnityEngine.Random.Range(0, photos.Count)];
    }

    public static List<FriendInfo> GetRandomFriendInfos()
    {
        List<FriendInfo> friendsInfos = new List<FriendInfo>();

        FriendInfo testFriend = GetRandomFriendInfo();
        // Sets the same fixed uid that SyncTestFriends and GetSyncFriendsString use. The nested
        // friendInfoResponse keeps the earlier random names.
        testFriend.uid = "3f2a9c1e7b4d6058a1c2e3f4a5b6c7d8e9f0a1b2";
        testFriend.name = "Тестовый";
        testFriend.lastName = "Пользователь";
        testFriend.photo = "http://photos.example/test_user.jpg";

        friendsInfos.Add(testFriend);
        // Seven fully random friends follow, for eight in total.
        friendsInfos.Add(GetRandomFriendInfo());
        friendsInfos.Add(GetRandomFriendInfo());
        friendsInfos.Add(GetRandomFriendInfo());
        friendsInfos.Add(GetRandomFriendInfo());
        friendsInfos.Add(GetRandomFriendInfo());
        friendsInfos.Add(GetRandomFriendInfo());
        friendsInfos.Add(GetRandomFriendInfo());


        return friendsInfos;
    }
}
