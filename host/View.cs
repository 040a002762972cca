// What a player would see, as text: the scene, the board (each cell's background and candy) and the GUI's labels, buttons and popups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static partial class View
{
	/// <summary>
	/// The key to the codes that Board and Code write: one background character, then two candy
	/// characters per cell.
	/// </summary>
	public const string Legend = "cells: background (j jelly, m moving jelly, c cage, ~ water, . no cell) then candy: colour letter G R Y V O B with - | (striped), + (wrapped), b (bomb), h (harvest); ** mega, ?? joker, ## chocolate, other kinds by their first letters";

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		// The header line, e.g. "--- Game | frame 120 | 2.0 s", with the time rounded to a tenth
		// of a second.
		sb.AppendLine(string.Format("--- {0} | frame {1} | {2:0.0} s", SceneManager.GetActiveScene().name, Time.frameCount, Time.time));
		GameLogic logic = Object.FindObjectOfType<GameLogic>();
		if (logic != null && logic.cells != null)
		{
			Board(sb, logic.cells);
			// Shown only when part of the grid is off screen: with 9 rows, 0-8 prints nothing,
			// while 2-8 prints "rows on screen: 2-8".
			if (logic.minVisibleRow > 0 || logic.maxVisibleRow < logic.cells.GetLength(0) - 1)
			{
				sb.AppendLine("rows on screen: " + logic.minVisibleRow + "-" + logic.maxVisibleRow);
			}
		}
		Hints(sb);
		LevelButtons(sb);
		Settings(sb);
		// The immediate-mode GUI (the level editor): a line for each row of controls, each as x:text (several drawn at one place joined by +).
		foreach (IGrouping<int, GUI.Drawn> line in GUI.drawn.GroupBy(d => (int)d.rect.y).OrderBy(g => g.Key))
		{
			sb.AppendLine("gui y=" + line.Key + ": " + string.Join("  ", line.GroupBy(d => (int)d.rect.x).OrderBy(g => g.Key).Select(g => g.Key + ":" + string.Join("+", g.Select(d => d.text)))));
		}
		List<string> labels = Active<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)).Select(l => l.name + ": " + l.text.Replace("\n", " ")).ToList();
		if (labels.Count > 0)
		{
			sb.AppendLine("labels: " + string.Join(" | ", labels));
		}
		List<string> popups = Active<IngamePopupGeneral>().Select(p => p.name).ToList();
		if (popups.Count > 0)
		{
			sb.AppendLine("popups: " + string.Join(", ", popups));
		}
		// Disabled buttons are left out, and a name shared by several active buttons appears once.
		List<string> buttons = Active<UIButton>().Where(b => b.isEnabled).Select(b => b.name).Distinct().ToList();
		if (buttons.Count > 0)
		{
			sb.AppendLine("buttons: " + string.Join(", ", buttons));
		}
		return sb.ToString();
	}

	static IEnumerable<T> Active<T>() where T : Component
	{
		// Keeps only components whose object and all its parents are active, so hidden panels and
		// popups add nothing to the view.
		return Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy);
	}

	static void Board(StringBuilder sb, Cell[,] cells)
	{
		// The grid is indexed [row, column], so the first dimension gives the rows and the second
		// the columns.
		int columns = cells.GetLength(1);
		int rows = cells.GetLength(0);
		// Three spaces match the row numbers padded to width 3; each cell below is also 3
		// characters wide, keeping the columns aligned.
		sb.Append("   ");
		for (int x = 0; x < columns; x++)
		{
			sb.Append(x.ToString().PadLeft(3));
		}
		sb.AppendLine();
		for (int y = 0; y < rows; y++)
		{
			sb.Append(y.ToString().PadLeft(3));
			for (int x = 0; x < columns; x++)
			{
				sb.Append(Code(cells[y, x]));
			}
			sb.AppendLine();
		}
	}

	static string Code(Cell cell)
	{
		// A missing cell, a cell without config, or one not available all print as a dot with no
		// candy.
		if (cell == null || cell.cellConfig == null || !cell.cellConfig.isAvalable)
		{
			return "  .";
		}
		// The first match wins: moving jelly, then jelly (any content), then cage, then flooded
		// water; water is checked only in levels using water mechanics.
		char back = cell.movingJelly != null ? 'm' : cell.content != null ? 'j' : cell.cage ? 'c' : The.gameLogic.IsWaterMechanics && The.gameLogic.waterFlow.IsFlooded(cell.column, cell.row) ? '~' : ' ';
		return back + Candy(cell.candy);
	}

	static string Candy(CandyObject candy)
	{
		if (candy == null)
		{
			return "  ";
		}
		// The colour letter comes first, so a green horizontal striped candy prints "G-" and a
		// plain one "G ".
		string color = Color(candy.GetColor());
		switch (candy.GetPreciseKind())
		{
			case ItemKind.Normal: return color + " ";
			case ItemKind.LineHorizontal: return color + "-";
			case ItemKind.LineVertical: return color + "|";
			case ItemKind.Fantik: return color + "+";
			case ItemKind.Bomb: return color + "b";
			case ItemKind.Harvest: return color + "h";
			case ItemKind.Mega: return "**";
			case ItemKind.Joker: return "??";
			case ItemKind.Chocolate: return "##";
			default:
				string kind = candy.GetPreciseKind().ToString();
				// Other kinds print the first two letters of their name, or a one-letter name
				// followed by a space, so every cell stays 3 characters wide.
				return kind.Length > 1 ? kind.Substring(0, 2) : kind + " ";
		}
	}

	static string Color(ColorKind color)
	{
		switch (color)
		{
			case ColorKind.Green0: return "G";
			case ColorKind.Red1: return "R";
			case ColorKind.Yellow2: return "Y";
			case ColorKind.Violet3: return "V";
			case ColorKind.Orange4: return "O";
			case ColorKind.Blue5: return "B";
			default: return "?";
		}
	}
}
