// The parts of the run for friends, gifts and invitations: their popups and the friend button's prefab (made once with the services),
// and what the scenes hold of them: the ask-lives button of the map, the friends' scores of a level, the player's name in the Menu.
using System.Collections;
using GameSpace;
using UnityEngine;

public static partial class SceneBuilder
{
	static void FriendsServices(GameObject services)
	{
		GuiSettings settings = services.GetComponent<GuiSettings>();
		settings.friendPickPrefab = Wire(Prefab("FriendButton", typeof(FriendButton)).GetComponent<FriendButton>(), "checkbox").gameObject;
		settings.friendPickPrefab.GetComponent<FriendButton>().checkbox = Child(settings.friendPickPrefab, "checkbox", typeof(BoxCollider), typeof(UISprite), typeof(UIToggle)).GetComponent<UIToggle>();

		AskMassGiftPopup ask = Prefab("AskMassGiftPopup", typeof(UIPanel), typeof(AskMassGiftPopup)).GetComponent<AskMassGiftPopup>();
		ask.closeButton = Button(ask.gameObject, "CloseAskMassGift");
		settings.popups.Add(Wire(ask, "selectAll"));

		LoginPopup login = Prefab("LoginPopup", typeof(UIPanel), typeof(LoginPopup)).GetComponent<LoginPopup>();
		login.closeButton = Button(login.gameObject, "CloseLogin");
		LoginButtons(login.gameObject);
		settings.popups.Add(login);

		InviteFriendsPopup invite = Prefab("InviteFriendsPopup", typeof(UIPanel), typeof(InviteFriendsPopup)).GetComponent<InviteFriendsPopup>();
		invite.closeButton = Button(invite.gameObject, "CloseInviteFriends");
		invite.inviteButton = Button(invite.gameObject, "InviteFriends");
		foreach (BonusKind eventType in new[] { BonusKind.Event10, BonusKind.Event20, BonusKind.Event40 })
		{
			InviteEvent(invite.gameObject, eventType);
		}
		settings.popups.Add(invite);

		GiftNotSentInvitePopup notSent = Prefab("GiftNotSentInvitePopup", typeof(UIPanel), typeof(GiftNotSentInvitePopup)).GetComponent<GiftNotSentInvitePopup>();
		notSent.closeButton = Button(notSent.gameObject, "CloseGiftNotSent");
		notSent.inviteButton = Button(notSent.gameObject, "InviteInstead");
		settings.popups.Add(notSent);
	}

	// An invite event of the invite popup: how many friends it asks for, what it gives (one object for each kind of reward) and its claim button.
	static void InviteEvent(GameObject popup, BonusKind eventType)
	{
		InviteEventButton invite = Child<InviteEventButton>(popup, eventType.ToString());
		invite.eventType = eventType;
		invite.button = Button(invite.gameObject, "Claim" + eventType);
		invite.friendConditionLabel = Child<UILabel>(invite.gameObject, eventType + "Condition");
		invite.claimButtonLabel = Child<UILabel>(invite.button.gameObject, eventType + "ClaimLabel");
		invite.eventGoldObject = Wire(Child<EventGoldObject>(invite.gameObject, "Gold"));
		invite.eventRubyObject = Wire(Child<EventRubyObject>(invite.gameObject, "Rubies"));
		invite.eventArtifactObject = Wire(Child<EventArtifactObject>(invite.gameObject, "Artifact"));
		invite.eventSpellObject = Wire(Child<EventSpellObject>(invite.gameObject, "Spell"));
		invite.eventStarObject = Wire(Child<EventStarObject>(invite.gameObject, "Stars"));
		invite.eventUnlimitedLivesObject = Wire(Child<EventUnlimitedLivesObject>(invite.gameObject, "UnlimitedLives"));
		Wire(invite);
	}

	// The map's button that asks friends for lives (shown while friends are supported).
	static void AskLivesButton(GameObject ui)
	{
		AskLivesButton ask = Child<AskLivesButton>(ui, "AskLives");
		ask.AskLifeButton = Button(ask.gameObject, "AskLifeButton");
	}

	// The friends' scores of the level played, a line for each: name, score, place and its cup.
	static void FriendScoresPanel(GameObject ui)
	{
		FriendScore friendScore = Prefab("FriendScore", typeof(FriendScore)).GetComponent<FriendScore>();
		friendScore.friendbutton = Child<FriendButton>(friendScore.gameObject, "FriendScoreButton");
		friendScore.friendbutton.nameLabel = Child<UILabel>(friendScore.friendbutton.gameObject, "FriendName");
		friendScore.score = Child<UILabel>(friendScore.gameObject, "FriendScore");
		friendScore.Place = Child<UILabel>(friendScore.gameObject, "FriendPlace");
		friendScore.cup = Child<UISprite>(friendScore.gameObject, "FriendCup");
		Child<FriendScoresPanel>(ui, "FriendScoresPanel").friendScorePrefab = friendScore;
	}

	// The player's name as friends see it, kept under its key once the Menu is up.
	static void NameSelector(GameObject ui)
	{
		NameSelector selector = Child<NameSelector>(ui, "NameSelector");
		selector.input = Child(selector.gameObject, "PlayerName", typeof(BoxCollider), typeof(UIInput)).GetComponent<UIInput>();
		GuiSettings.GetInstance().StartCoroutine(SetNameKey(selector));
	}

	static IEnumerator SetNameKey(NameSelector selector)
	{
		yield return null;
		selector.SetPrefsKey("PlayerName");
	}
}
