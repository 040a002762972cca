// What boosters, hints and tutorials show: the candies of the hint pulsing, the cells a tutorial step leaves unfaded, the tutorial's finger
// (on a booster button or over a cell) and the booster that waits for its cell.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class View
{
	static void Hints(StringBuilder sb)
	{
		GameLogic logic = Object.FindObjectOfType<GameLogic>();
		if (logic == null || logic.cells == null)
		{
			return;
		}
		List<string> hint = logic.hint.Where(c => c != null && c.Cell != null && c.transform.localScale != Vector3.one).Select(c => c.Cell.column + "," + c.Cell.row).ToList();
		if (hint.Count > 0)
		{
			sb.AppendLine("hint: " + string.Join(" ", hint));
		}
		List<Cell> cells = logic.cells.Cast<Cell>().Where(c => c != null && c.cellConfig.isAvalable).ToList();
		if (cells.Any(c => !c.IsVisible()))
		{
			sb.AppendLine("tutorial, unfaded: " + string.Join(" ", cells.Where(c => c.IsVisible()).Select(c => c.column + "," + c.row + (c.IsAvailable() ? "" : " (fixed)"))));
		}
		List<string> fingers = Active<TutorialButton>().Where(b => b.hintFinger != null && b.hintFinger.activeInHierarchy).Select(b => b.name)
			.Concat(Active<Transform>().Where(t => t.name.StartsWith("TutorialFinger") || t.name.StartsWith("TutorialBoosterFinger"))
			.Select(t => cells.OrderBy(c => (c.localPosition - t.localPosition).sqrMagnitude).Select(c => c.column + "," + c.row).First())).ToList();
		if (fingers.Count > 0)
		{
			sb.AppendLine("finger: " + string.Join(" ", fingers));
		}
		List<string> waiting = Active<BoosterButton>().Where(b => b.activeState != null && b.activeState.activeInHierarchy).Select(b => b.name).ToList();
		if (waiting.Count > 0)
		{
			sb.AppendLine("waiting for a cell: " + string.Join(", ", waiting));
		}
	}
}
