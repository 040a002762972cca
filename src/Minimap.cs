/*
 * Draws a level's layout as one sprite per available cell, keyed by "x_y". The sprites are placed
 * under a panel that is shifted to centre grids smaller than nine by nine. Drawing happens only on
 * the first SetLevelConfig.
 */
using System.Collections.Generic;
using UnityEngine;

public class Minimap : MinimapAbstract {

    public CellConfigSprite spritePrefab;
    public GameObject mapPanel;

    private LevelConfig levelConfig;

    // Cell.x + "_" + Cell.y
    private Dictionary<string, CellConfigSprite> cells = new Dictionary<string, CellConfigSprite>();
    /// <summary>
    /// Once set, later SetLevelConfig calls only replace levelConfig and do not redraw.
    /// </summary>
    private bool mapDrawn;

    internal override void SetLevelConfig(LevelConfigAbstract newlevelConfig) {
        levelConfig = (LevelConfig)newlevelConfig;
        DrawMap();
    }


    private void DrawMap() {

        if (!mapDrawn) {

            ClearCells();

            int cols = levelConfig.numberOfColumns;
            int rows = levelConfig.numberOfRows;

            // Centres the grid against nine by nine. For example, 7 columns shift it right by one
            // CellSize. The shift is added to the current position, so it relies on the single
            // draw.
            GetMapPanel().transform.localPosition += new Vector3((9 - cols) * CellConfigSprite.CellSize / 2.0f, -(9 - rows) * CellConfigSprite.CellSize / 2.0f, 0);

            for (int x = 0; x < cols; x++) {
                for (int y = 0; y < rows; y++) {

                    // Rows are indexed by y, then cells by x.
                    CellConfig cellConfig = levelConfig.rows[y].cells[x];

                    // Unavailable cells get no sprite.
                    if (cellConfig.isAvalable) {

                        CellConfigSprite cell = null;

                        cell = GetCell(x, y);
                        if (cell == null) {
                           
                            cell = NGUITools.AddChild(GetMapPanel(), spritePrefab.gameObject).GetComponent<CellConfigSprite>();

                            AddCell(x, y, cell);
                        }

                        cell.SetConfig(cellConfig);
                        cell.SetPosition(x, y);

                    }
                }
            }

            mapDrawn = true;
        }

    }

    private GameObject GetMapPanel() {
        return mapPanel != null ? mapPanel : gameObject;
    }

    /// <summary>
    /// A missing key is stored as a null placeholder and null is returned, which tells DrawMap to
    /// create the sprite.
    /// </summary>
    private CellConfigSprite GetCell(int x, int y) {
        string key = x + "_" + y;
        if (!cells.ContainsKey(key)) {
            cells.Add(key, null);
        }
        return cells[key];
    }

    private void AddCell(int x, int y, CellConfigSprite cell) {
        string key = x + "_" + y;
        if (!cells.ContainsKey(key)) {
            cells.Add(key, null);
        }
        cells[key] = cell;
    }

    private void ClearCells() {
        foreach (KeyValuePair<string, CellConfigSprite> kvp in cells) {
            CellConfigSprite cell = kvp.Value;
            if (cell != null) {
                NGUITools.DestroyImmediate(cell.gameObject);
            }
        }
        cells.Clear();

        // Every child of the panel is also destroyed, including children that are not tracked in
        // the dictionary.
        for (int i = GetMapPanel().transform.childCount - 1; i >= 0; i--) {
            NGUITools.DestroyImmediate(GetMapPanel().transform.GetChild(i).gameObject);

        }
    }
}
