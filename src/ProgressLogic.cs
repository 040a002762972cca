/*
 * Every change goes through the one Current instance and is written back at once by Save, to
 * PlayerPrefs as one JSON object and to OnlineSaves. A level is stored only once it is completed.
 * An unplayed level is answered with a fresh record that is never stored, so reads add nothing.
 * Stars and the furthest unlocked level are worked out from these records on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;
using GameSpace;

// The player's progress: the levels completed with their best scores, the artifacts in force and the friends invited.
// Kept in PlayerPrefs across restarts; The.progress holds it once loaded.
public class ProgressLogic
{
	private const string PrefsKey = "progress";

	/// <summary>
	/// An artifact in force until endTime, in Unix seconds, with its multiplier.
	/// </summary>
	private class Artifact
	{
		public ArtifactKind kind;
		public long endTime;
		public int multiplier;
	}

	private List<LevelProgress> levels = new List<LevelProgress>();
	private List<Artifact> artifacts = new List<Artifact>();
	private List<FriendInvitation> invitedFriends = new List<FriendInvitation>();

	/// <summary>
	/// Loads the saved progress on first use and keeps it in The.progress, so every static method
	/// shares that one instance.
	/// </summary>
	private static ProgressLogic Current
	{
		get
		{
			if (The.progress == null)
			{
				The.progress = Load();
			}
			return The.progress;
		}
	}

	public int GetInvitedFriendsCount()
	{
		return invitedFriends.Count;
	}

	// A friend invited to the game: counted once, however often invited
	public static void AddInvitedFriend(FriendInvitation invitation)
	{
		// Friends are matched by uid only; a repeat returns before Save, so nothing is written.
		if (Current.invitedFriends.Exists(friend => friend.uid == invitation.uid))
		{
			return;
		}
		Current.invitedFriends.Add(invitation);
		Current.Save();
	}

	public static LevelProgress GetLevelProgress(Campaign campaign, int index)
	{
		foreach (LevelProgress level in Current.levels)
		{
			if (level.campaign == campaign && level.index == index)
			{
				return level;
			}
		}
		// A level with no record gets a new one with its campaign and index, not added to the
		// list, so callers may read it freely.
		return new LevelProgress { campaign = campaign, index = index };
	}

	public static bool IsLevelCompleted(LevelConfigAbstract level)
	{
		return IsLevelCompleted(level.levelParameters.campaign, level.levelParameters.index);
	}

	private static bool IsLevelCompleted(Campaign campaign, int index)
	{
		return GetLevelProgress(campaign, index).TimesCompleted > 0;
	}

	public static void SetLevelCompleted(Campaign campaign, int index, int score)
	{
		LevelProgress progress = GetLevelProgress(campaign, index);
		// No completions means this is the fresh record from GetLevelProgress, so it is added now;
		// a stored record always has at least one completion.
		if (progress.TimesCompleted == 0)
		{
			Current.levels.Add(progress);
		}
		progress.TimesCompleted++;
		// Example: a first win with 1200 adds the record, sets the count to 1 and the score to
		// 1200; a later 900 raises the count to 2 and keeps 1200.
		progress.score = Mathf.Max(progress.score, score);
		Current.Save();
	}

	// The stars of the best score; a completed level has at least one.
	public static int GetStars(LevelConfigAbstract level)
	{
		LevelProgress progress = GetLevelProgress(level.levelParameters.campaign, level.levelParameters.index);
		if (progress.TimesCompleted <= 0)
		{
			return 0;
		}
		// A best score below the first star's needed score gives 0 here, raised to 1.
		return Mathf.Max(1, GetStars(level, progress.score));
	}

	// The stars a score reaches: one for each needed score (first, second, third star) it is up to.
	public static int GetStars(LevelConfigAbstract level, int score)
	{
		int stars = 0;
		// Example: with needed scores 1000, 2000 and 3000, a score of 2500 passes two checks and
		// fails at 3000, giving 2; the loop never goes past 3.
		while (stars < 3 && score >= level.GetNeededScoreFor(stars + 1))
		{
			stars++;
		}
		return stars;
	}

	public static long GetLeaderboardScore()
	{
		// The best score of the level now in The.levelAbstract, read through GetLevelProgress, so
		// an uncompleted level gives a fresh record's score.
		return GetLevelProgress(The.levelAbstract.levelParameters.campaign, The.levelAbstract.levelParameters.index).score;
	}

	// The first level (by total index, from 1) not completed yet, or the last level when all are.
	public static CampaignLevelIndex GetMaxUnlockedLevelAndCampaign()
	{
		CampaignLevelIndex result = null;
		// Walks total indexes until GetCampaignLevelIndex returns null or an uncompleted level is
		// met. Example: with levels 1 and 2 completed it stops at 3. The result stays null only
		// when index 1 gives null.
		for (int totalIndex = 1; ; totalIndex++)
		{
			CampaignLevelIndex index = CampaignLevelIndex.GetCampaignLevelIndex(totalIndex, false);
			if (index == null)
			{
				break;
			}
			result = index;
			if (!IsLevelCompleted(index.campaign, index.levelIndex))
			{
				break;
			}
		}
		return result;
	}

	public static Campaign GetMaxUnlockedCampaign(LevelType levelType)
	{
		CampaignLevelIndex index = GetMaxUnlockedLevelAndCampaign();
		// Falls back to the first campaign when there is no level at all.
		return index != null ? index.campaign : Campaign.FirstCampaign;
	}

	// duration in hours
	public static void AddArtifact(ArtifactKind kind, int duration, int multiplier)
	{
		// Hours become seconds: 24 hours ends 86400 seconds after now; 3600L keeps the product a
		// long.
		Current.artifacts.Add(new Artifact { kind = kind, endTime = Utils.GetUnixTime() + duration * 3600L, multiplier = multiplier });
		Current.Save();
	}

	public static void RemoveAllArtifacts(ArtifactKind kind)
	{
		// Removes every artifact of the kind, expired or not, and saves even when none matched.
		Current.artifacts.RemoveAll(a => a.kind == kind);
		Current.Save();
	}

	private static ProgressLogic Load()
	{
		ProgressLogic progress = new ProgressLogic();
		string saved = PlayerPrefs.GetString(PrefsKey, string.Empty);
		// Nothing saved yet: progress starts with empty lists.
		if (saved == string.Empty)
		{
			return progress;
		}

		// Each array may be missing; a missing one leaves its list empty.
		JsonObject source = JsonObject.Parse(saved);
		JSONArray levels = source.GetArray("levels");
		if (levels != null)
		{
			foreach (JSONValue level in levels)
			{
				progress.levels.Add(LevelProgress.DeserializeJson(level.Obj));
			}
		}
		JSONArray artifacts = source.GetArray("artifacts");
		if (artifacts != null)
		{
			foreach (JSONValue artifact in artifacts)
			{
				// The kind is stored by its enum name, so Enum.Parse throws for a saved name that
				// no ArtifactKind member has.
				progress.artifacts.Add(new Artifact
				{
					kind = (ArtifactKind)Enum.Parse(typeof(ArtifactKind), artifact.Obj.GetString("kind")),
					endTime = artifact.Obj.GetLong("endTime"),
					multiplier = (int)artifact.Obj.GetLong("multiplier")
				});
			}
		}
		JSONArray invitedFriends = source.GetArray("invitedFriends");
		if (invitedFriends != null)
		{
			foreach (JSONValue friend in invitedFriends)
			{
				progress.invitedFriends.Add(FriendInvitation.DeserializeJson(friend.Obj));
			}
		}
		return progress;
	}

	private void Save()
	{
		JSONArray levelsArray = new JSONArray();
		foreach (LevelProgress level in levels)
		{
			levelsArray.Add(level.SerializeJson());
		}
		JSONArray artifactsArray = new JSONArray();
		foreach (Artifact artifact in artifacts)
		{
			JsonObject json = new JsonObject();
			json.Add("kind", artifact.kind.ToString());
			json.Add("endTime", artifact.endTime);
			json.Add("multiplier", artifact.multiplier);
			artifactsArray.Add(json);
		}
		JSONArray invitedArray = new JSONArray();
		foreach (FriendInvitation friend in invitedFriends)
		{
			invitedArray.Add(friend.SerializeJson());
		}

		JsonObject destination = new JsonObject();
		destination.Add("levels", levelsArray);
		destination.Add("artifacts", artifactsArray);
		destination.Add("invitedFriends", invitedArray);
		// The whole state is written each time; the same JSON text goes to OnlineSaves with the
		// text "levels" and the level count.
		PlayerPrefs.SetString(PrefsKey, destination.ToString());
		PlayerPrefs.Save();
		OnlineSaves.Save(destination.ToString(), "levels " + levels.Count);
	}
}
