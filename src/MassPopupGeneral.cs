/*
 * Shows a popup grid of up to maxItemCount friend buttons, each holding a friend drawn at random
 * from the pool that can be asked for the current gift type, and then asks or gifts the checked
 * friends. ManualStart wires the controls, and ReloadFriends then runs UpdateFriendList, which
 * refills the pool and either redraws the existing buttons or builds new ones. The checkedFriends
 * list is shared state: the buttons' checkbox callback keeps it current, and SendRequests reads
 * it. When a button reports a finished send, GetOtherFriend gives it a fresh friend, or hides it
 * and closes the gap in the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MassPopupGeneral : IngamePopup
{
    public FriendButton extistingFriendButtonPrefab;
    public GameObject existingFriendsPanel;
    public UIButton  sendGiftsButton;
    public UIToggle  selectAll;
    public GameObject noFriendsLabel;
    public UIButton  reloadButton;
    public UIGridScaler friendsGrid;

    /// <summary>
    /// Flipped on each change of the select-all toggle, which picks the state pushed to every
    /// button.
    /// </summary>
    private bool selectedAll = false;

    public int spacing    = 144;
    public int spacingY   = 190;
    public int paddingX   = -144;
    public int paddingY   = 90;
    /// <summary>
    /// Together with rows, this sets the column count in SetPosition: 6 / 2 gives 3 columns.
    /// </summary>
    public int maxItemCount = 6;
    public int rows         = 2;

    /// <summary>
    /// Friends not yet shown, keyed by uid, so that each friend is drawn at most once until
    /// ResetRandomFriends refills the pool.
    /// </summary>
    internal Dictionary<string, FriendInfo> availableRandomFriends = new Dictionary<string, FriendInfo>();
    /// <summary>
    /// The friends that will receive the request or gift; CheckboxCallback keeps it free of
    /// duplicates.
    /// </summary>
    internal List<FriendInfo>               checkedFriends         = new List<FriendInfo>();
    internal List<FriendButton>             friendButtonsList      = new List<FriendButton>();
    internal GiftType                       giftType               = GiftType.GIFT;
            
    protected override void ManualStart()
    {
        if (reloadButton != null)
        {
            EventDelegate.Set(reloadButton.onClick, ReloadFriends);
        }

        if (selectAll != null)
        {
            EventDelegate.Set(selectAll.onChange, SelectAll);
        }

        EventDelegate.Set(sendGiftsButton.onClick, SendRequests);
    }

    private void SendRequests()
    {            
        // GIFT and UNLOCK go through the request path and SEND through the send path, with Close
        // run afterwards; any other type only logs a warning.
        if (giftType == GiftType.GIFT || giftType == GiftType.UNLOCK)
        {
            Friends.RequestGifts(checkedFriends, giftType, Close, string.Empty);
        }
        else if (giftType == GiftType.SEND)
        {
            Friends.SendGifts(checkedFriends, Close, null);
        }
        else
        {
            Debug.LogWarning("Wrong gift type for mass send:" + giftType);
        }
    }

    private void SelectAll()
    {
        if (selectedAll)
        {
            foreach (var f in friendButtonsList)
            {
                f.SetCheckboxChecked(true);
            }
            selectedAll = false;
        }
        else
        {
            foreach (var f in friendButtonsList)
            {
                f.SetCheckboxChecked(false);   
            }
            selectedAll = true;
        }
    }

    internal void ReloadFriends()
    {
        UpdateFriendList();
    }

    void GetOtherFriend(FriendButton friend)
    {
        // If the pool is empty, the button is dropped from the list and hidden, and the remaining
        // buttons are renumbered so they close the gap.
        var rf = GetRandomFriend();
        if (rf == null)
        {
            if (friendButtonsList.Contains(friend))
            {
                friendButtonsList.Remove(friend);
            }
            NGUITools.SetActive(friend.gameObject, false);
            CompressList(); 
            return;
        }
        friend.SetFriendInfo(rf, MonsterKind.None, 100, 100);
        friend.ManualStart();
        friend.Reset();
    }

    void CompressList()
    {
        // Slots follow list order, so after slot 1 of three is removed, the button that was in
        // slot 2 moves into slot 1.
        var i = 0;
        foreach (var friend in friendButtonsList)
        {
            SetPosition(friend, i);
            i++;
        }
    }
    
    void UpdateFriendList()
    {
        ResetRandomFriends();

        if (friendButtonsList != null && friendButtonsList.Count  > 0)
        {
            Debug.Log("friend list not empty!");
            // the friends shown before are unchecked first, so that one drawn again for another button stays checked
            foreach (var f in friendButtonsList)
            {
                f.SetFriendInfo(null, MonsterKind.None, 100, 100);
            }
            foreach (var f in friendButtonsList)
            {
                f.SetFriendInfo(GetRandomFriend(), MonsterKind.None, 100, 100);
                f.ManualStart();
                f.Reset();
            }
        }
        else
        {
            Debug.Log("Friend list is empty");
            
            AddFriendButtons();
            
            if (sendGiftsButton != null)
            {
                AutoFocusButton.Set(sendGiftsButton.gameObject);
            }
        }
    }

    protected internal override bool AutofocusSetFromCode()
    {
        return true;
    }
    
    private FriendInfo GetRandomFriend()
    {
        if (availableRandomFriends.Count == 0)
        {
            Debug.Log("Available friends count = 0");
            return null;
        }

        // Range with ints excludes the upper bound, so a pool of 3 gives an index from 0 to 2.
        var n = UnityEngine.Random.Range(0, availableRandomFriends.Count);

        var friends = new List<FriendInfo>(availableRandomFriends.Values);
        var friend  = friends[n];

        // Removing the drawn friend stops any other button from getting the same friend.
        availableRandomFriends.Remove(friend.uid);

        return friend;
    }
    
    void ResetRandomFriends()
    {
        // An empty pool shows the invite popup and closes this popup.
        availableRandomFriends.Clear();
        availableRandomFriends = Friends.GetFriendsCanRequest(giftType, false);

        
        if (availableRandomFriends.Count == 0)
        {
            GiftNotSentInvitePopup.ShowPopup(Close);
            Debug.Log("No friends found to ask lives!!");
        }
        
        if (availableRandomFriends.Count == 0)
        {
            Close();
        }
    }

    void AddFriendButtons()
    {
        friendButtonsList = new List<FriendButton>();
        
        // A button is added only when a friend is drawn, so a pool of 4 with maxItemCount 6 gives
        // 4 buttons.
        for (var i = 0; i < maxItemCount; i++)
        {
            AddFriendButton(i);
        }

        if (friendButtonsList.Count == 0)
        {
            if(noFriendsLabel != null)
                NGUITools.SetActiveSelf(noFriendsLabel, true);
        }
        else
        {
            if(noFriendsLabel != null)
                NGUITools.SetActiveSelf(noFriendsLabel, false);
        }
    }

    void CheckboxCallback(FriendInfo friendInfo, bool isChecked)
    {
        if (isChecked)
        {
            // Checking a friend who is already listed adds nothing, and unchecking a friend who is
            // not listed leaves the list unchanged.
            if (!checkedFriends.Contains(friendInfo))
            {
                checkedFriends.Add(friendInfo);
            }
        }
        else
        {
            checkedFriends.Remove(friendInfo);
        }
    }
    
    GameObject GetFriendPickPrefab()
    {
        if (extistingFriendButtonPrefab != null)
        {
            return extistingFriendButtonPrefab.gameObject;
        }
        return GuiSettings.GetFriendPickPrefab();
    }

    void AddFriendButton(int x)
    {
        // The prefab is checked before a friend is drawn, so a missing prefab leaves the pool
        // intact.
        if (GetFriendPickPrefab() == null)
        {
            Debug.LogError("Friend prefab is null!");
            return;
        }

        FriendInfo rf = GetRandomFriend();

        if (rf != null)
        {
            var f = NGUITools.AddChild(existingFriendsPanel, GetFriendPickPrefab())
                .GetComponent<FriendButton>();

            SetPosition(f, x);
            Debug.Log("Set friend: " + giftType);
            f.GiftType = giftType;
            f.CheckboxCallback(CheckboxCallback);
            f.SetFriendInfo(rf, MonsterKind.None, 100, 100);
            f.SetAfterSendAction(GetOtherFriend);
            f.ManualStart();
            // Each new button starts with its friend already added to checkedFriends.
            CheckboxCallback(f.friendInfo, true);
            f.CheckboxCheck(checkedFriends);
            friendButtonsList.Add(f);
        }
    }

    void SetPosition(FriendButton friend, int x)
    {
        var n = maxItemCount / rows;
        // If rows exceeds maxItemCount, the integer division gives 0, so 3 columns are used
        // instead.
        if (n == 0)
        {
            n = 3;
        }
        // With the defaults, slot 4 is column 1, row 1: x = -144 + 144 = 0 and y = 90 - 190 =
        // -100.
        friend.transform.localPosition =
            new Vector3(paddingX + (x % n) * spacing, paddingY - (x / n) * spacingY, -1);
        friend.slotNumber = x;
    }
}
