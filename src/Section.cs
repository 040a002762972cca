using System.Collections.Generic;

public class Section
{
    static LevelConfig level2 { get { return (The.editorGui.level as LevelConfig); } }

    public int offsetX {
        get { return level2.offsetX; }
        set { level2.offsetX = value; }
    }
    public int offsetY {
        get { return level2.offsetY; }
        set { level2.offsetY = value; }
    }

    public int numberOfColumns
    {
        get { return level2.numberOfColumns; }
        set { level2.numberOfColumns = value; }
    }
    public int numberOfRows
    {
        get { return level2.numberOfRows; }
        set { level2.numberOfRows = value; }
    }

    public List<Row> rows {
        get { return level2.rows; }
    }

    public List<Gate> gate {
        get { return level2.gate; }
    }
}
