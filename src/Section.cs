/*
 * Thin view over the editor's current level, read as a LevelConfig on every access; each property
 * reads or writes straight through, so Section holds no state of its own.
 */
using System.Collections.Generic;

public class Section
{
    static LevelConfig level { get { return (The.editorGui.level as LevelConfig); } }

    public int offsetX {
        get { return level.offsetX; }
        set { level.offsetX = value; }
    }
    public int offsetY {
        get { return level.offsetY; }
        set { level.offsetY = value; }
    }

    public int numberOfColumns
    {
        get { return level.numberOfColumns; }
        set { level.numberOfColumns = value; }
    }
    public int numberOfRows
    {
        get { return level.numberOfRows; }
        set { level.numberOfRows = value; }
    }

    public List<Row> rows {
        get { return level.rows; }
    }

    public List<Gate> gate {
        get { return level.gate; }
    }
}
