/*
 * Round-trips level data through its serialized form. The first test sets items, a color, jelly, a
 * cage and lives on the cells of a Row, then reads the Row back with Row.Deserialize. The second
 * writes a whole LevelConfig with its size, rows, win condition, move limit and index, and reads
 * it into a second component.
 */
using UnityEngine;
using Xunit;

public class LevelDataTests
{
	[Fact]
	public void RowOfCellsIsWrittenAndReadBack()
	{
		Row row = new Row(0, 3, ItemKind.Normal);
		row.cells[1].startItem = ItemKind.LineVertical;
		row.cells[1].startColor = ColorKind.Red1;
		row.cells[2].cellKind = CellKind.Jelly2;
		row.cells[2].cage = true;
		row.cells[2].lives = 3;

		Row read = Row.Deserialize(row.Serialize());

		Assert.Equal(3, read.cells.Count);
		Assert.Equal(ItemKind.Normal, read.cells[0].startItem);
		Assert.Equal(ItemKind.LineVertical, read.cells[1].startItem);
		Assert.Equal(ColorKind.Red1, read.cells[1].startColor);
		Assert.Equal(CellKind.Jelly2, read.cells[2].cellKind);
		Assert.True(read.cells[2].cage);
		Assert.Equal(3, read.cells[2].lives);
		// The test never sets isPassable, so this checks that the value the Row constructor gives
		// it survives the round trip.
		Assert.Equal(row.cells[0].isPassable, read.cells[0].isPassable);
	}

	[Fact]
	public void LevelIsWrittenAndReadBack()
	{
		PlayerLoop.Reset();
		LevelConfig level = new GameObject("Level").AddComponent<LevelConfig>();
		level.numberOfRows = 2;
		level.numberOfColumns = 3;
		level.rows.Add(new Row(0, 3, ItemKind.Normal));
		level.rows.Add(new Row(1, 3, ItemKind.Chocolate));
		level.WinCondition = WinCondition.DestroyAllChocolate;
		level.MoveLimit = 15;
		level.levelParameters.index = 7;

		LevelConfig read = new GameObject("Read").AddComponent<LevelConfig>();
		read.Deserialize(level.Serialize());

		Assert.Equal(2, read.numberOfRows);
		Assert.Equal(3, read.numberOfColumns);
		// GetCell takes the column first: column 2 of row 1 is the last cell of the row built with
		// Chocolate.
		Assert.Equal(ItemKind.Chocolate, read.GetCell(2, 1).startItem);
		Assert.Equal(WinCondition.DestroyAllChocolate, read.WinCondition);
		Assert.Equal(15, (int)read.MoveLimit);
		Assert.Equal(7, read.levelParameters.index);
	}
}
