/*
 * Shows the current level's ranking among friends. On Start it asks the server for the friends'
 * scores on this level and adds the player's own best from local progress. It then sorts them
 * highest first and spawns one row per place, stacked downward. Nothing is asked when friends are
 * unsupported or no level is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scores of the level played, by place: the player's best and the friends' (the server has them from their saves).
/// </summary>
public class FriendScoresPanel : MonoBehaviour
{
	public FriendScore friendScorePrefab;
	public int spacingY = 100;

	private void Start()
	{
		if (!Friends.IsFriendsSupported() || The.levelAbstract == null)
		{
			return;
		}
		Campaign campaign = The.levelAbstract.levelParameters.campaign;
		int level = The.levelAbstract.levelParameters.index;
		Server.SendPostRequest(LevelFriendScoresRequest.CreateRequest(campaign, level), (WWWRequest request) =>
		{
			List<FriendScores> scores = new List<FriendScores>();
			ArrayList answer = JSON.JsonDecode(request.text) as ArrayList;
			// An answer that is not a JSON array leaves only the player's own row.
			if (answer != null)
			{
				foreach (Hashtable friend in answer)
				{
					scores.Add(new FriendScores((string)friend["uid"], Convert.ToInt64(friend["scores"])));
				}
			}
			FriendScores myScores = new FriendScores(Auth.GetClientUid(), ProgressLogic.GetLevelProgress(campaign, level).score);
			scores.Add(myScores);
			scores.Sort((a, b) => b.scores.CompareTo(a.scores));
			// Places count from 1. The player's row is found by reference to myScores, not by uid.
			for (int place = 1; place <= scores.Count; place++)
			{
				Show(scores[place - 1], place, scores[place - 1] == myScores);
			}
		});
	}

	private void Show(FriendScores scores, int place, bool me)
	{
		FriendScore friendScore = NGUITools.AddChild(gameObject, friendScorePrefab.gameObject).GetComponent<FriendScore>();
		friendScore.transform.localPosition = new Vector3(0f, -(place - 1) * spacingY, 0f);
		friendScore.SetFriendInfo(me ? Friends.GetMyInfo() : Friends.GetFriend(scores.uid));
		friendScore.SetScore((int)scores.scores);
		friendScore.SetPlace(place);
		if (me)
		{
			friendScore.SetMe();
		}
	}
}
