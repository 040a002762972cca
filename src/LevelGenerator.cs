/*
 * Editor tools that rewrite a LevelConfig in place. Each private generator is registered in a list
 * and drawn as a button; a press saves an undo step, draws a new noise seed, runs the generator
 * and saves. Generators clear the board, fill cell kinds or start items from Perlin noise, mirror
 * the left half onto the right, colour uncoloured candies while avoiding lines of three, and build
 * a reverse puzzle. In that puzzle, CreateReverse fills the board with dummies, and each
 * ReverseMove drops in a coloured line of three and undoes it with one swap, raising the move
 * limit. HasCombos and GetColoredLineLength scan start items for same-colour runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelGenerator
{
	private LevelConfig level;
	/// <summary>
	/// Order here is the button order in DrawGUI.
	/// </summary>
	private List<System.Action> generatorList = new List<System.Action>();
	/// <summary>
	/// Shifts the Perlin x sampling so each press gives a new pattern; set just before every
	/// generator runs.
	/// </summary>
	private float seed;

	public LevelGenerator(LevelConfig level)
	{
		this.level = level;
		generatorList.Add(Clear);
		generatorList.Add(JellyPerlin);
		generatorList.Add(CremePerlin);
		generatorList.Add(CreateReverse);
		generatorList.Add(ReverseMove);
		generatorList.Add(ReplaceRandomsWithColors);
		generatorList.Add(JellyMirrorLeftToRight);
		generatorList.Add(CremeMirrorLeftToRight);
	}

	public void DrawGUI(Vector2 rectSize, int paletteWidth, int headerSize)
	{
		Rect rect = new Rect(rectSize.x - paletteWidth, headerSize, paletteWidth, rectSize.y - headerSize);
		GUILayout.BeginArea(rect);
		foreach (var action in generatorList)
		{
			// The label comes from the delegate's method name, so renaming a generator renames its
			// button.
			if (GUILayout.Button(action.Method.Name))
			{
				The.editorGui.SaveForUndo();
				seed = Random.value * 1e6f;
				action();
				The.editorGui.save(true);
			}
		}
		GUILayout.EndArea();
	}

	private void Clear()
	{
		for (int j = 0; j < level.numberOfRows; ++j)
			for (int i = 0; i < level.numberOfColumns; ++i)
			{
				CellConfig cell = level.GetCell(i, j);
				cell.cellKind = CellKind.Normal;
				cell.startItem = ItemKind.None;
			}
	}

	private void JellyPerlin()
	{
		for (int j = 0; j < level.numberOfRows; ++j)
			for (int i = 0; i < level.numberOfColumns; ++i)
			{
				CellConfig cell = level.GetCell(i, j);

				// Noise times 5, floored; 0..4 pick the kind and any other value leaves the cell
				// unchanged. Example: noise 0.45 gives 2.25, floored to 2, so Jelly2.
				int idx = Mathf.FloorToInt(Mathf.PerlinNoise(i * 0.3f + seed, j * 0.3f) * 5);
				switch (idx)
				{
					case 0:
						cell.cellKind = CellKind.Normal;
						break;
					case 1:
						cell.cellKind = CellKind.Jelly1;
						break;
					case 2:
						cell.cellKind = CellKind.Jelly2;
						break;
					case 3:
						cell.cellKind = CellKind.Jelly3;
						break;
					case 4:
						cell.cellKind = CellKind.Jelly4;
						break;
				}
			}
	}

	private void CremePerlin()
	{
		for (int j = 0; j < level.numberOfRows; ++j)
			for (int i = 0; i < level.numberOfColumns; ++i)
			{
				CellConfig cell = level.GetCell(i, j);

				// Same formula as JellyPerlin, but 0..4 map to a plain start item or creme levels
				// 1 to 4.
				int idx = Mathf.FloorToInt(Mathf.PerlinNoise(i * 0.3f + seed, j * 0.3f) * 5);
				switch (idx)
				{
					case 0:
						cell.startItem = ItemKind.Normal;
						break;
					case 1:
						cell.startItem = ItemKind.Creme1;
						break;
					case 2:
						cell.startItem = ItemKind.Creme2;
						break;
					case 3:
						cell.startItem = ItemKind.Creme3;
						break;
					case 4:
						cell.startItem = ItemKind.Creme4;
						break;
				}
			}
	}

	private void CreateReverse()
	{
		// Items come only as dummies (interval 1, a million of them), the target is normal items
		// with count -1, and the move limit starts at 0 for ReverseMove to raise.
		level.ItemGenerator = new List<ItemGeneratorConfig>
		{
			new ItemGeneratorConfig{ ItemKind = ItemKind.Dummy, Interval = 1, Count = 1000 * 1000}
		};

		level.WinCondition = WinCondition.DestroyTargetItems;
		level.followCustom = new List<ItemKind>() { ItemKind.LastRow_OnlyFollow };
		level.TargetCandies = new List<ItemCount>
		{
			new ItemCount {ItemKind = ItemKind.Normal, Color = ColorKind.None, Count = -1}
		};
		level.MoveLimit = 0;

		for (int j = 0; j < level.numberOfRows; ++j)
			for (int i = 0; i < level.numberOfColumns; ++i)
			{
				CellConfig cell = level.GetCell(i, j);
				cell.startItem = ItemKind.Dummy;
			}
	}

	/// <summary>
	/// Yields three cells in a row, horizontal or vertical by coin flip, within the bottom nine
	/// rows; integer Random.Range excludes its max. Example: 9 columns horizontal gives x in 0..4,
	/// so the line ends by column 6.
	/// </summary>
	private IEnumerable<IntPair> GenerateLine()
	{
		int length = 3;
		int miny = Mathf.Max(0, level.numberOfRows - 9);

		if (Random.Range(0, 2) == 0)
		{
			int x = Random.Range(0, level.numberOfColumns - length - 1);
			int y = Random.Range(miny, level.numberOfRows - 1);
			for (int i = 0; i < length; ++i)
				yield return new IntPair(x + i, y);
		}
		else
		{
			int x = Random.Range(0, level.numberOfColumns - 1);
			int y = Random.Range(miny, level.numberOfRows - 1 - length);
			for (int i = 0; i < length; ++i)
				yield return new IntPair(x, y + i);
		}
	}

	private void ReverseMove()
	{
		// Lets a failed attempt put the level back as it was.
		string backup = The.editorGui.CreateBackup();

		int moveCount = 0;
		ColorKind color = (ColorKind)Random.Range(1, level.numberOfColours + 1);
		// Sorted by descending y, so each insertion only shifts cells above it and never moves a
		// line cell placed earlier.
		List<IntPair> pairs = new List<IntPair>(GenerateLine().OrderBy(pair => -pair.y));

		foreach (var pair in pairs)
		{
			// Row 0 must hold a dummy to be pushed out; otherwise a dummy row is added on top and
			// every pair moves down one, with moveCount recording rows to remove on failure.
			CellConfig cell = level.GetCell(pair.x, 0);

			if (cell.startItem != ItemKind.Dummy)
			{
				moveCount++;
				level.AddRow(0, ItemKind.Dummy);
				foreach (var tpair in pairs)
				{
					tpair.y += 1;
				}
			}

			// Each cell above pair.y takes the item below it, dropping row 0's content, then the
			// new coloured candy fills pair.y.
			for (int j = 0; j < pair.y; ++j)
			{
				CellConfig cell0 = level.GetCell(pair.x, j);
				CellConfig cell1 = level.GetCell(pair.x, j + 1);

				cell0.startItem = cell1.startItem;
				cell0.startColor = cell1.startColor;
			}

			CellConfig lastCell = level.GetCell(pair.x, pair.y);

			lastCell.startItem = ItemKind.Normal;
			lastCell.startColor = color;
		}

		// A random line cell is swapped with the first shuffled neighbour that exists and isn't
		// the same colour; if every neighbour is skipped, the line stays and MoveLimit is not
		// raised.
		int pivotIndex = Random.Range(0, pairs.Count);
		List<IntPair> swaps = GenerateSwaps();
		IntPair pivot = pairs[pivotIndex];
		Utils.Shuffle(swaps);

		foreach (var swap in swaps)
		{
			IntPair target = new IntPair(pivot.x + swap.x, pivot.y + swap.y);
			CellConfig cellPivot = level.GetCell(pivot.x, pivot.y);
			CellConfig cellTarget = level.GetCell(target.x, target.y);

			if (cellPivot == null || cellTarget == null)
				continue;

			if (CandyHelper.HasColor(cellPivot.startItem) && CandyHelper.HasColor(cellTarget.startItem) && cellPivot.startColor == cellTarget.startColor)
				continue;

			// The new line is itself a run of three, so it is excluded before the swap; any other
			// run before, or any run after, aborts the attempt.
			bool hasCombosBeforeSwap = HasCombos(pairs);
			Utils.Swap(ref cellPivot.startItem, ref cellTarget.startItem);
			Utils.Swap(ref cellPivot.startColor, ref cellTarget.startColor);
			bool hasCombosAfterSwap = HasCombos(new List<IntPair>());

			if (hasCombosBeforeSwap || hasCombosAfterSwap)
			{
				Debug.Log("COMBO!!");

				// Rows added for this attempt come off before the backup is restored.
				for (int i = 0; i < moveCount; ++i)
				{
					level.RemoveRow(0);
				}

				The.editorGui.RestoreFromBackup(backup);
				return;
			}

			// One swap undoes the line, so one more move is allowed; break keeps it to a single
			// swap.
			level.MoveLimit++;
			break;
		}
	}

	/// <summary>
	/// True if any coloured cell outside exclude starts a same-colour run of three rightward or
	/// downward; checking only those two directions from every start cell covers every run. A null
	/// cell ends a run.
	/// </summary>
	private bool HasCombos(List<IntPair> exclude)
	{
		for (int j = 0; j < level.numberOfRows; ++j)
			for (int i = 0; i < level.numberOfColumns; ++i)
			{
				if (exclude.Any(e => e.x == i && e.y == j))
					continue;

				CellConfig cell = level.GetCell(i, j);
				if (cell == null || !CandyHelper.HasColor(cell.startItem))
					continue;

				ColorKind color = cell.startColor;

				bool hasCombo = true;
				for (int t = 1; t < 3; ++t)
				{
					CellConfig tcell = level.GetCell(i + t, j);
					if (tcell == null || !CandyHelper.HasColor(tcell.startItem) || tcell.startColor != color)
					{
						hasCombo = false;
						break;
					}
				}
				if (hasCombo)
					return true;

				hasCombo = true;
				for (int t = 1; t < 3; ++t)
				{
					CellConfig tcell = level.GetCell(i, j + t);
					if (tcell == null || !CandyHelper.HasColor(tcell.startItem) || tcell.startColor != color)
					{
						hasCombo = false;
						break;
					}
				}
				if (hasCombo)
					return true;
			}

		return false;
	}

	/// <summary>
	/// Four orthogonal neighbour offsets; ReverseMove shuffles them so the swap direction is
	/// random.
	/// </summary>
	private static List<IntPair> GenerateSwaps()
	{
		return new List<IntPair>
		{
			new IntPair(-1, 0),
			new IntPair(+1, 0),
			new IntPair(0, -1),
			new IntPair(0, +1)
		};
	}

	/// <summary>
	/// Only coloured items still without a colour get one; up to 10 random tries, keeping the first
	/// that makes no horizontal or vertical run of 3, else the last try.
	/// </summary>
	private void ReplaceRandomsWithColors()
	{
		for (int j = 0; j < level.numberOfRows; ++j)
			for (int i = 0; i < level.numberOfColumns; ++i)
			{
				CellConfig cell = level.GetCell(i, j);

				if (cell == null || !CandyHelper.HasColor(cell.startItem))
					continue;

				if (cell.startColor != ColorKind.None)
					continue;

				for (int tryCount = 0; tryCount < 10; ++tryCount)
				{
					cell.startColor = (ColorKind)Random.Range(1, level.numberOfColours + 1);

					if (GetColoredLineLength(i, j, 1, 0) < 3 && GetColoredLineLength(i, j, 0, 1) < 3)
						break;
				}
			}
	}

	/// <summary>
	/// Steps back, then forward, until a cell is missing, uncoloured or a different colour, undoing
	/// the failing step each time. Example: A A [A] B gives back 2, forward 0, length 3.
	/// </summary>
	private int GetColoredLineLength(int x, int y, int dx, int dy)
	{
		CellConfig cell = level.GetCell(x, y);
		int backCount = 0;
		int forwardCount = 0;
		while (true)
		{
			backCount++;
			CellConfig backCell = level.GetCell(x - dx * backCount, y - dy * backCount);
			if (backCell == null || !CandyHelper.HasColor(backCell.startItem) || backCell.startColor != cell.startColor)
			{
				backCount--;
				break;
			}
		}
		while (true)
		{
			forwardCount++;
			CellConfig forwardCell = level.GetCell(x + dx * forwardCount, y + dy * forwardCount);
			if (forwardCell == null || !CandyHelper.HasColor(forwardCell.startItem) || forwardCell.startColor != cell.startColor)
			{
				forwardCount--;
				break;
			}
		}
		return 1 + backCount + forwardCount;
	}

	/// <summary>
	/// Copies cellKind to the mirrored column; an odd middle column stays as is, and a null left
	/// cell mirrors as Normal.
	/// </summary>
	private void JellyMirrorLeftToRight()
	{
		for (int j = 0; j < level.numberOfRows; ++j)
			for (int i = 0; i < level.numberOfColumns / 2; ++i)
			{
				CellConfig cell0 = level.GetCell(i, j);
				CellConfig cell1 = level.GetCell(level.numberOfColumns - 1 - i, j);

				if (cell1 != null)
					cell1.cellKind = cell0 == null ? CellKind.Normal : cell0.cellKind;
			}
	}

	private void CremeMirrorLeftToRight()
	{
		for (int j = 0; j < level.numberOfRows; ++j)
			for (int i = 0; i < level.numberOfColumns / 2; ++i)
			{
				CellConfig cell0 = level.GetCell(i, j);
				CellConfig cell1 = level.GetCell(level.numberOfColumns - 1 - i, j);

				if (cell1 == null)
					continue;

				// A right-hand item changes only if it is Normal or the left cell holds creme:
				// creme is copied, otherwise Normal; other right-hand items stay.
				if (cell1.startItem == ItemKind.Normal || (cell0 != null && CandyHelper.IsCreme(cell0.startItem)))
				{
					if (cell0 != null && CandyHelper.IsCreme(cell0.startItem))
						cell1.startItem = cell0.startItem;
					else
						cell1.startItem = ItemKind.Normal;
				}
			}
	}
}
