/*
 * A colored bomb that counts down once per move. At zero it burns the candies in the eight
 * surrounding visible cells and removes itself, while being burned by a match marks it defused
 * instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BombCandy : BombAbstractCandy
{
	public TextLabel text;

	private int leftLives;
	private bool defused;

	public void ManualStart(Cell cell, ColorKind color)
	{
		base.ManualStart(cell, color);

		// A lives value of 0 in the cell configuration means the level's default bomb life.
		leftLives = cell.cellConfig.lives;
		if (leftLives == 0)
			leftLives = The.level.defaultBombLife;
		UpdateLivesText();
	}

	private void UpdateLivesText()
	{
		if (text != null)
		{
			// The label shows the remaining count and is hidden once it reaches zero.
			if (leftLives > 0)
				text.SetText(leftLives);
			else
			{
				text.GetComponent<Transform>().gameObject.SetActive(false);
			}
		}
	}

	public override ItemKind GetKind()
	{
		return defused ? ItemKind.BombDefused : ItemKind.Bomb;
	}

	public override bool CanFit(ItemCount target)
	{
		var color = GetColor();
		// Matches goals for either bomb state, in this bomb's color or in any color.
		return (target.ItemKind == ItemKind.Bomb || target.ItemKind == ItemKind.BombDefused) && (target.Color == color || target.Color == ColorKind.None);
	}

	protected override bool CanExplodeInternal()
	{
		return true;
	}

	/// <summary>
	/// Runs after every move: e.g. with 1 life left, the next move brings it to 0 and it explodes.
	/// </summary>
	public override void AfterMove()
	{
		--leftLives;
		UpdateLivesText();
		if (leftLives <= 0)
			Explode();
	}

	protected virtual void Explode()
	{
		int comboId = The.gameLogic.GenerateComboId();
		foreach (var neighbour in GameLogic.Neighbours8)
		{
			Cell cell = The.gameLogic.GetCell(Cell.column + neighbour.x, Cell.row + neighbour.y);
			if (cell != null && cell.IsVisible() && cell.candy != null)
				cell.candy.BurnCoroutine(true, false, comboId);
		}

		CandyKill(false, true, true, comboId, false);
		The.gameLogic.AddScoreNoMult(ScoresSetup.bombStateDefused, gameObject, GetColor());
	}

	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		// Set before the base burn so that GetKind reports BombDefused from then on.
		defused = true;
		return base.BurnPrivate(scores, lineBurn, comboId);
	}

	public override bool FitOnStart(ItemCount target)
	{
		var color = GetColor();
		var kind = GetKind();
		// Accepts goals of its current kind or of BombDefused.
		return (target.ItemKind == kind || target.ItemKind == ItemKind.BombDefused) && (target.Color == color || target.Color == ColorKind.None);
	}
}
