/*
 * Shows a level's number, win condition text and move or time limit, and starts the win condition
 * panel's animation when that panel exists. The play button and the panel both close the popup,
 * and closing runs the action given to ShowPopup.
 */
using System;
using UnityEngine;

// The mission of a level: its number, targets and limit; shown before the level starts (it starts on close) and on demand.
public class MissionPopup : IngamePopup
{
	public UILabel levelLabel;
	public UILabel targetLabel;
	public UILabel limitLabel;
	public UIButton playButton;
	public WinConditionPanel winConditionPanel;
	public GameObject noWinConditionPanel;

	private LevelConfig level;

	public static void ShowPopup(LevelConfig level, Action onClose)
	{
		MissionPopup popup = CreatePopup<MissionPopup>(onClose);
		if (popup != null)
		{
			popup.level = level;
		}
	}

	protected override void ManualStart()
	{
		if (playButton != null)
		{
			EventDelegate.Set(playButton.onClick, Close);
		}
		if (levelLabel != null)
		{
			levelLabel.text = level.levelParameters.indexTotal.ToString();
		}
		if (targetLabel != null)
		{
			targetLabel.text = level.GetWinConditionDescription();
		}
		if (limitLabel != null)
		{
			limitLabel.text = GetLimit();
		}
		if (WinConditionPanel.WinConditionPanelExists(winConditionPanel, noWinConditionPanel))
		{
			winConditionPanel.SetCurrentLevel(level);
			winConditionPanel.SetCloseAction(Close);
			winConditionPanel.StartAnimation();
		}
	}

	/// <summary>
	/// Both limits are joined by a comma, as in "20 Moves, " followed by the formatted time; a
	/// level with neither limit gets an empty string.
	/// </summary>
	private string GetLimit()
	{
		string moves = level.MoveLimit + " " + Localization.Get("Moves");
		string time = TimePanel.FormatTime(level.TimeLimit);
		if (level.IsMoveLimit && level.IsTimeLimit)
		{
			return moves + ", " + time;
		}
		return level.IsMoveLimit ? moves : level.IsTimeLimit ? time : string.Empty;
	}
}
