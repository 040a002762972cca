/*
 * Runs a Unity IMGUI level editor for a grid board. It builds a palette of brushes, jelly modes
 * and colours from prefab textures, draws every cell of the level, and turns clicks into edits
 * that are then saved. EditCells picks a layout for the current mode, draws the palette
 * (FillBrushes fills it lazily), opens a scroll view, and calls DrawMapInner. DrawMapInner draws
 * each cell and sends clicks to PaintCell or to a mode-specific editor. The brush lists, the
 * colour lists and the jelly lists are parallel arrays indexed by the current selection, and
 * lastCell acts as a copy buffer. levelConfig comes from OnLevelChanged and must be set before any
 * drawing method reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditorGuiCod : EditorGui
{
    /// <summary>
    /// Set only by OnLevelChanged through an `as` cast, so it is null when the level passed in is
    /// not a LevelConfig.
    /// </summary>
    internal LevelConfig levelConfig;
    /// <summary>
    /// Backing object for currentSection. Paste, right-click Default, gates, the row fill helpers
    /// and the column add/remove methods all edit this section directly.
    /// </summary>
    private Section section = new Section();
    protected override Section currentSection { get { return section; } }

    /// <summary>
    /// Copy buffer. The Copy brush fills it, and so does a left click with the Default brush, which
    /// takes a snapshot just before the reset. Paste and a right click with Default write a fresh
    /// clone of it back into the section.
    /// </summary>
    private CellConfig lastCell;
    /// <summary>
    /// Created on first use in Generator mode and bound to whichever levelConfig is current at that
    /// moment.
    /// </summary>
    private LevelGenerator generator;

    /// <summary>
    /// Cell kind placed under a candy painted with the Candy brush. DrawPalette refreshes it every
    /// frame from selectedJellyMode through jellyModeKinds.
    /// </summary>
    protected CellKind currentJellyMode;
    protected int selectedJellyMode;
    /// <summary>
    /// Kept index-aligned with jellyModes because AddJellyKind appends to both or to neither.
    /// </summary>
    protected List<CellKind> jellyModeKinds;
    protected GUIContent[] jellyModes;

    protected int selectedColor;
    /// <summary>
    /// Kept index-aligned with colors by AddColor. FillColors rebuilds both lists together.
    /// </summary>
    protected List<ColorKind> colorKinds;
    protected GUIContent[] colors;

    protected override Texture2D CustomGetTexture2D(GameObject prefab)
    {
        return null;
    }

    /// <summary>
    /// Builds one palette button per checkpoint prefab, with keys "c0", "c1" and so on. A button
    /// shows the localized key text when no texture is found. With no checkpoints the array is
    /// empty, and DrawMapInner then logs warnings for every cell in Checkpoint mode.
    /// </summary>
    protected override void FillCheckpointBrushes()
    {
        List<GUIContent> brushInfoList = new List<GUIContent>();
        if (prefabs.checkpoints != null)
        {
            for (int i = 0; i < prefabs.checkpoints.Length; i++)
            {
                var brushKey = string.Format("c{0}", i);
                var texture = GetTexture(() => prefabs.checkpoints[i], brushKey);
                GUIContent brushCont = texture == null ? new GUIContent(Localization.Get(brushKey)) : new GUIContent(texture);
                brushInfoList.Add(brushCont);
            }
            checkpointBrushes = brushInfoList.ToArray();
        }
        else
        {
            checkpointBrushes = new GUIContent[0];
        }
    }

    /// <summary>
    /// Rebuilds the whole brush palette in a fixed order. DrawPalette reads brushKinds, brushColors
    /// and brushCandies with the same index as brushes, so every AddBrush call must keep all four
    /// in step. The method also builds the jelly-mode row and the colour row for the currently
    /// selected brush.
    /// </summary>
    protected override void FillBrushes()
    {
        if (prefabs == null)
        {
            // Returns before any list is built, so brushes stays null. DrawPalette then calls this
            // method again on every frame and draws nothing.
            Debug.LogError("!!!Prefabs is null!!!!!");
            return;
        }
        List<GUIContent> brushInfoList = new List<GUIContent>();
        brushKinds = new List<BrushKind>();
        brushColors = new List<ColorKind>();
        brushCandies = new List<ItemKind>();
        // Each of these items gets a single brush with ColorKind.None, so picking one leaves the
        // colour taken from the colour grid.
        List<ItemKind> candies = new List<ItemKind>()
        {
            ItemKind.Normal,
            ItemKind.LineVertical,
            ItemKind.LineHorizontal,
            ItemKind.Fantik,
            ItemKind.BonusTime,
            ItemKind.BonusTurn,
            ItemKind.Bomb,
            ItemKind.Chocolate,
            ItemKind.ChocolateGenerator, 
            ItemKind.Cake,
            ItemKind.Mega,
            ItemKind.Joker,
            ItemKind.Creme1,
            ItemKind.Creme2,
            ItemKind.Creme3, 
            ItemKind.Creme4,
            ItemKind.Dummy,
            ItemKind.Gold,
            ItemKind.WaterSource,
            ItemKind.HarvestWater,
            ItemKind.FlowerDry,
            ItemKind.Tornado
        };
        foreach (var candy in candies)
        {
            AddBrush(brushInfoList, prefabs.GetPrefab(candy), BrushKind.Candy, candy, ColorKind.None, true);
        }
        // Harvest gets one brush per colour. FillColors therefore shows no colour grid for it, and
        // its colour comes from brushColors instead.
        List<ItemKind> coloredCandies = new List<ItemKind>()
        {
            ItemKind.Harvest
        };
        foreach (var candy in coloredCandies)
        {
            ColorKind last = ColorKind.None;
            bool skip0 = true;
            // Enum.GetValues returns every member, including aliases. Only the first member whose
            // value is 0 is skipped, because skip0 turns false after that skip; a second
            // zero-valued alias would still get a brush.
            foreach (var color in System.Enum.GetValues(typeof (ColorKind)))
            {
                if ((int)color == 0)
                {
                    if (skip0)
                    {
                        skip0 = false;
                        continue;
                    }
                }
                last = (ColorKind)color;
                {
                    AddBrush(brushInfoList, prefabs.GetPrefab(candy, last), BrushKind.Candy, candy, last, true);
                }
            }
        }
        // Jelly brushes store their CellKind cast to ItemKind in brushCandies. PaintCell and
        // DrawPalette cast the value back to CellKind.
        List<CellKind> jellys = new List<CellKind>()
        {
            CellKind.Jelly1,
            CellKind.Jelly2,
            CellKind.Jelly3,
            CellKind.Jelly4,
            CellKind.MovingJelly
        };
        foreach (var jelly in jellys)
        {
            AddBrush(brushInfoList, prefabs.GetPrefab(jelly), BrushKind.Jelly, (ItemKind)jelly, ColorKind.None);
        }

        AddBrush(brushInfoList, prefabs.cagePrefab, BrushKind.Cage, ItemKind.None);
        AddBrush(brushInfoList, prefabs.wall, BrushKind.Wall, ItemKind.None);
        AddBrush(brushInfoList, prefabs.wallHorizontal, BrushKind.HorizontalWall, ItemKind.None);
        AddBrush(brushInfoList, prefabs.changeling, BrushKind.Changeling, ItemKind.None);
        AddBrush(brushInfoList, prefabs.passable, BrushKind.Pasable, ItemKind.None);
        AddBrush(brushInfoList, prefabs.notAvailable, BrushKind.Available, ItemKind.None);
        AddBrush(brushInfoList, prefabs.Collector, BrushKind.Collector, ItemKind.None);
        // These four brushes have no prefab image; they act on the cell or on the copy buffer
        // rather than placing an item.
        AddBrush(brushInfoList, (Texture2D)null, BrushKind.Empty, ItemKind.None);
        AddBrush(brushInfoList, (Texture2D)null, BrushKind.Default, ItemKind.None);
        AddBrush(brushInfoList, (Texture2D)null, BrushKind.Copy, ItemKind.None);
        AddBrush(brushInfoList, (Texture2D)null, BrushKind.Paste, ItemKind.None);
        AddBrush(brushInfoList, prefabs.generatorOn, BrushKind.GeneratorOn);
        AddBrush(brushInfoList, prefabs.generatorOff, BrushKind.GeneratorOff);
        AddBrush(brushInfoList, prefabs.inputGateEditor, BrushKind.InputGate);
        AddBrush(brushInfoList, prefabs.outputGateEditor, BrushKind.OutputGate);
        // Adds four gravity brushes, with the direction index stored as an ItemKind. PaintCell
        // casts it back, so the indexes 0 to 3 must line up with GravityDirection values.
        for (int i = 0; i < 4; i++)
        {
            AddBrush(brushInfoList, prefabs.GetGravity((GravityDirection)i), BrushKind.Gravity, (ItemKind)i);
        }
        if (ServerLevels.admin)
        {
            var todo = new List<ItemKind>();
            foreach (var item in todo)
            {
                foreach (ColorKind color in System.Enum.GetValues(typeof (ColorKind)))
                {
                    AddBrush(brushInfoList, prefabs.GetPrefab(item, color), BrushKind.Candy, item, color, true);
                }
            }
        }
        brushes = brushInfoList.ToArray();

        // Normal comes first, so the default selectedJellyMode of 0 means candies are painted with
        // no jelly under them.
        jellyModeKinds = new List<CellKind>();
        List<GUIContent> jellyInfoList = new List<GUIContent>();
        AddJellyKind(jellyInfoList, prefabs.GetPrefab(CellKind.Normal), CellKind.Normal);
        AddJellyKind(jellyInfoList, prefabs.GetPrefab(CellKind.Jelly1), CellKind.Jelly1);
        AddJellyKind(jellyInfoList, prefabs.GetPrefab(CellKind.Jelly2), CellKind.Jelly2);
        AddJellyKind(jellyInfoList, prefabs.GetPrefab(CellKind.Jelly3), CellKind.Jelly3);
        AddJellyKind(jellyInfoList, prefabs.GetPrefab(CellKind.Jelly4), CellKind.Jelly4);
        jellyModes = jellyInfoList.ToArray();

        // Picks up the candy of the selected brush because FillColors reads currentBrushCandy.
        // This throws if selectedBrush is past the end of brushCandies.
        currentBrushCandy = brushCandies[selectedBrush];
        FillColors();
    }

    /// <summary>
    /// Stacks three grids at the right edge, measured in cell-sized rows. The jelly modes sit on
    /// top, the colours below them, and the scrollable brush grid follows. Example with brushPerRow
    /// 7: 5 jelly modes take (5+6)/7 = 1 row, and 6 colours take 1 more row. coloffset is then 2,
    /// so the brush scroll view starts at 2*cellSize.
    /// </summary>
    protected override void DrawPalette(int cellSize, int paletteWidth, int brushPerRow, Vector2 rectSize)
    {
        if (brushes == null || jellyModes == null)
        {
            FillBrushes();
        }
        if (brushes != null)
        {
            int gridWidth = cellSize * brushPerRow;
            // Ceiling division, so a partly filled last row still gets its height.
            int gridRows = (jellyModes.Length + brushPerRow - 1)/brushPerRow;
            Rect jellyRect = new Rect(rectSize.x - gridWidth, 0, gridWidth, gridRows * cellSize);
            selectedJellyMode = GUI.SelectionGrid(jellyRect, selectedJellyMode, jellyModes, brushPerRow);
            int coloffset = gridRows;

            currentJellyMode = jellyModeKinds[selectedJellyMode];

            gridRows = (colors.Length + brushPerRow - 1) / brushPerRow;
            Rect colorsRect = new Rect(rectSize.x - gridWidth, coloffset * cellSize, gridWidth, gridRows * cellSize);
            // With no colours the grid is skipped, but one row is still reserved and the colour is
            // cleared, so colourless brushes paint ColorKind.None.
            if (colors.Length > 0)
            {
                selectedColor = GUI.SelectionGrid(colorsRect, selectedColor, colors, brushPerRow);
                currentBrushColor = colorKinds[selectedColor];
                coloffset += gridRows;
            }
            else
            {
                coloffset ++;
                currentBrushColor = ColorKind.None;
            }
            // The same rect serves as the scroll view's content area and as the selection grid.
            // The height rounds the brush count up to whole rows.
            Rect paletteRect = new Rect(rectSize.x - gridWidth, 0, gridWidth,
                ((brushes.Length + brushPerRow - 1) / brushPerRow)*cellSize);
            scrollPositionPalette = GUI.BeginScrollView(new Rect(rectSize.x - paletteWidth, coloffset * cellSize, paletteWidth, rectSize.y),
                scrollPositionPalette, paletteRect, false, false);
            int newBrush = GUI.SelectionGrid(paletteRect, selectedBrush, brushes, brushPerRow);
            
            // A brush with its own colour, such as a Harvest colour brush, overrides the colour
            // grid choice. Brushes with None keep the grid's colour.
            currentBrush = brushKinds[newBrush];
            ColorKind newColor = brushColors[newBrush];
            if (newColor != ColorKind.None)
                currentBrushColor = newColor;
            currentBrushCandy = brushCandies[newBrush];
            // Builds the status text under the palette. Gravity brush 2, for example, reads
            // "Gravity " followed by the name of GravityDirection 2. A jelly mode other than
            // Normal appends " + " and its name.
            string buttonName;
            if (currentBrush == BrushKind.Candy)
            {
                buttonName = currentBrushCandy.ToString();
                if (CandyHelper.HasColor(currentBrushCandy))
                {
                    buttonName += " " + currentBrushColor;
                }
            }
            else if (currentBrush == BrushKind.Jelly)
            {
                buttonName = ((CellKind)currentBrushCandy).ToString();
            }
            else if (currentBrush == BrushKind.Gravity)
            {
                buttonName = "Gravity " + ((GravityDirection)currentBrushCandy);
            }
            else
            {
                buttonName = currentBrush.ToString();
            }
            if (currentJellyMode != CellKind.Normal)
            {
                buttonName += " + " + currentJellyMode;
            }
            GUI.Label(new Rect(rectSize.x - gridWidth, ((brushes.Length + brushPerRow - 1) / brushPerRow) * cellSize, gridWidth, ((brushes.Length + brushPerRow - 1) / brushPerRow) * cellSize + 30), buttonName);
            GUI.EndScrollView();
            // FillColors runs only when the selection changes. It reads currentBrush and
            // currentBrushCandy, so it must come after they are updated above and before
            // selectedBrush is overwritten.
            if (newBrush != selectedBrush)
            {
                FillColors();
            }
            selectedBrush = newBrush;
        }
    }

    /// <summary>
    /// Fills the colour grid only for colour-bearing Candy brushes other than Harvest, which has
    /// per-colour brushes instead. For any other brush both lists end up empty, and DrawPalette
    /// then sets the colour to None.
    /// </summary>
    private void FillColors()
    {
        ItemKind candy = currentBrushCandy;
        colorKinds = new List<ColorKind>();
        List<GUIContent> brushInfoList = new List<GUIContent>();
        if (currentBrush == BrushKind.Candy && CandyHelper.HasColor(candy) && candy != ItemKind.Harvest)
        {
            ColorKind last = ColorKind.None;
            bool skip0 = true;
            foreach (var color in System.Enum.GetValues(typeof(ColorKind)))
            {
                if ((int)color == 0)
                {
                    if (skip0)
                    {
                        skip0 = false;
                        continue;
                    }
                }
                last = (ColorKind)color;
                {
                    AddColor(brushInfoList, prefabs.GetPrefab(candy, last), candy, last, true);
                }
            }
        }
        colors = brushInfoList.ToArray();
    }

    /// <summary>
    /// Looks up a texture under the key "&lt;candy&gt;x&lt;color&gt;". When removeNull is set and
    /// no texture exists, nothing is added to either list, so colors and colorKinds stay aligned.
    /// Otherwise the button shows the texture, or the localized colour name as a fallback.
    /// </summary>
    protected void AddColor(List<GUIContent> brushList, GameObject prefab, ItemKind candy = ItemKind.None,
        ColorKind color = ColorKind.None, bool removeNull = false)
    {
        var brushKey = string.Format("{0}x{1}", candy, color);
        Texture2D texture = GetTexture(() => prefab, brushKey);
        if (texture == null && removeNull)
        {
            return;
        }
        string brushName = color.ToString();
        GUIContent brushCont = texture == null ? new GUIContent(Localization.Get(brushName)) : new GUIContent(texture);
        brushList.Add(brushCont);
        colorKinds.Add(color);
    }
    /// <summary>
    /// Works like AddColor for jelly modes, with the key "jelly&lt;kind&gt;" and the localized cell
    /// kind name as the fallback label.
    /// </summary>
    protected void AddJellyKind(List<GUIContent> brushList, GameObject prefab, CellKind jelly, bool removeNull = false)
    {
        var brushKey = string.Format("jelly{0}", jelly);
        Texture2D texture = GetTexture(() => prefab, brushKey);
        if (texture == null && removeNull)
        {
            return;
        }
        GUIContent brushCont = texture == null ? new GUIContent(Localization.Get(jelly.ToString())) : new GUIContent(texture);
        brushList.Add(brushCont);
        jellyModeKinds.Add(jelly);
    }

    /// <summary>
    /// Applies one brush to the cell at (x, y). Event.current.button 0 is the left mouse button;
    /// other buttons often reverse or undo the action. The first four brushes change only
    /// availability or generator state. Every other brush forces the cell available first.
    /// </summary>
    private void PaintCell(int x, int y, BrushKind brush, ItemKind candy, ColorKind color)
    {
        CellConfig cell = GetCell(x, y);
        bool left = Event.current.button == 0;
        // Despite its name, the Available brush makes the cell unavailable and impassable. Pasable
        // makes it unavailable but passable.
        if (brush == BrushKind.Available)
        {
            cell.isAvalable = false;
            cell.isPassable = false;
        }
        else if (brush == BrushKind.Pasable)
        {
            cell.isAvalable = false;
            cell.isPassable = true;
        }
        else if (brush == BrushKind.GeneratorOn)
        {
            // Works only on available cells and toggles between ForceEnabled and Default. For
            // example, ForceDisabled becomes ForceEnabled, and a second click returns it to
            // Default.
            if (cell.isAvalable)
            {
                cell.generator = (cell.generator == GeneratorState.ForceEnabled) ?
                    GeneratorState.Default : GeneratorState.ForceEnabled;
            }
        }
        else if (brush == BrushKind.GeneratorOff)
        {
            if (cell.isAvalable)
            {
                cell.generator = (cell.generator == GeneratorState.ForceDisabled) ?
                    GeneratorState.Default : GeneratorState.ForceDisabled;
            }
        }
        else
        {
            // Painting any content brush onto a blocked cell makes it available again.
            cell.isAvalable = true;
            switch (brush)
            {
                case BrushKind.None:
                    {
                        cell.Clear();
                    }
                    break;
                case BrushKind.Jelly:
                    // A left click sets the jelly kind. Any other button resets the cell to
                    // Normal.
                    if (left)
                    {
                        cell.cellKind = (CellKind)candy;
                    }
                    else
                    {
                        cell.cellKind = CellKind.Normal;
                    }
                    break;
                case BrushKind.Cage:
                    // The Cage, Changeling, Wall, HorizontalWall and Collector brushes flip their
                    // flag on every click, so a second click removes the overlay.
                    cell.cage = !cell.cage;
                    break;
                case BrushKind.Changeling:
                    cell.changeling = !cell.changeling;
                    break;
                case BrushKind.Wall:
                    cell.wall = !cell.wall;
                    break;
                case BrushKind.HorizontalWall:
                    cell.wallHorizontal = !cell.wallHorizontal;
                    break;
                case BrushKind.Collector:
                    cell.collector = !cell.collector;
                    break;
                case BrushKind.Empty:
                    // Removes only the item. startColor and cellKind are left as they were.
                    cell.startItem = ItemKind.None;
                    break;
                case BrushKind.Default:
                    // A left click snapshots the cell and then resets it. A right click puts the
                    // snapshot back, which undoes the most recent Default reset.
                    if (left)
                    {
                        // Cloned so that later edits to the cell do not change the buffer.
                        lastCell = Cloner.Clone(cell);
                        cell.SetDefault();
                    }
                    else
                    {
                        if (lastCell != null)
                        {
                            // Swaps in a whole new cell object rather than editing the current
                            // one, so each paste is independent of the buffer and of other pastes.
                            currentSection.rows[y].cells[x] = Cloner.Clone(lastCell);
                        }
                    }
                    break;
                case BrushKind.Copy:
                    {
                        lastCell = Cloner.Clone(cell);
                    }
                    break;
                case BrushKind.Paste:
                    {
                        if (lastCell != null)
                        {
                            currentSection.rows[y].cells[x] = Cloner.Clone(lastCell);
                        }
                    }
                    break;
                case BrushKind.Gravity:
                    cell.gravity = (GravityDirection)candy;
                    break;
                case BrushKind.Candy:
                    // Candy brushes also set the cell kind. Cells that report IsCellOverCandy are
                    // forced to Normal; all others take the selected jelly mode.
                    cell.startItem = candy;
                    cell.startColor = color;
                    if (cell.IsCellOverCandy())
                    {
                        cell.cellKind = CellKind.Normal;
                    }
                    else
                    {
                        cell.cellKind = currentJellyMode;
                    }
                    break;
                case BrushKind.InputGate:
                case BrushKind.OutputGate:

                    // Edges are tested in the order top, right, bottom, left, so a corner goes to
                    // the first edge that matches. (0,0) becomes Up with coord 0, and the
                    // bottom-right cell becomes Right with coord numberOfRows-1. Interior cells
                    // leave gateCoord at -1 and change nothing.
                    GateSide gateSide = GateSide.Up;
                    int gateCoord = -1;
                    if (y == 0)
                    {
                        gateSide = GateSide.Up;
                        gateCoord = x;
                    }
                    else if (x == currentSection.numberOfColumns - 1)
                    {
                        gateSide = GateSide.Right;
                        gateCoord = y;
                    }
                    else if (y == currentSection.numberOfRows - 1)
                    {
                        gateSide = GateSide.Down;
                        gateCoord = x;
                    }
                    else if (x == 0)
                    {
                        gateSide = GateSide.Left;
                        gateCoord = y;
                    }
                    if (gateCoord >= 0)
                    {
                        bool found = false;
                        // At most one gate per side is kept. An existing gate on this side moves
                        // to the new coord, and its section sign is corrected. A right click then
                        // deletes that gate. A right click on a side with no gate still adds one.
                        for (var i = 0; i < currentSection.gate.Count; i++)
                        {
                            var gateConfig = currentSection.gate[i];
                            if (gateConfig.side == gateSide)
                            {
                                gateConfig.coord = gateCoord;
                                // A positive section means output. With section 3 and the
                                // OutputGate brush, the sides agree and 3 is kept. With the
                                // InputGate brush it becomes -1.
                                if ((gateConfig.section > 0) != (brush == BrushKind.OutputGate))
                                {
                                    gateConfig.section = brush == BrushKind.OutputGate ? 1 : -1;
                                }
                                found = true;
                                if (!left)
                                {
                                    currentSection.gate.RemoveAt(i);
                                }
                                break;
                            }
                        }
                        if (!found)
                        {
                            currentSection.gate.Add(new Gate()
                            {
                                side = gateSide,
                                coord = gateCoord,
                                section = brush == BrushKind.OutputGate ? 1 : -1
                            });
                        }
                    }
                    break;
                default:
                    Debug.LogError("Unknown currentBrush " + brush);
                    break;
            }
        }
    }

    #region Wrapper

    protected override void EditOptionCustom()
    {
        // Rows and columns are clamped to 1..9, so a value of 12 is stored as 9.
        IntField("EditorNumberOfRows", ref levelConfig.numberOfRows, (x) => Mathf.Clamp(x, 1, 9));
        IntField("EditorNumberOfColumns", ref levelConfig.numberOfColumns, (x) => Mathf.Clamp(x, 1, 9));
        IntField("EditorNumberOfColors", ref levelConfig.numberOfColours, LimitNumberOfColors);
        FloatField("EditorAddTimeForEveryMove", ref levelConfig.addTimeForEveryMove);
        FloatField("EditorChocolateSpawnDelay", ref levelConfig.ChocolateSpawnDelay);
    }

    protected override bool HasColor(ItemKind itemKind)
    {
        return CandyHelper.HasColor(itemKind);
    }
    protected override void OnPlayCustom(GameLogicAbstract gl)
    {
        
    }
    /// <summary>
    /// Draws the tutorial step controls. "+" appends a step whose grid matches the board size, and
    /// "-" drops the last step. A selection grid with one button per step picks tutorialStep.
    /// </summary>
    protected override void DrawTutorialHeader()
    {
        if (levelConfig.tutorial == null)
        {
            levelConfig.tutorial = new List<TutorialStep>();
        }
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("+"))
        {
            TutorialStep step = new TutorialStep { rows = new List<TutorialRow>() };
            // Row count comes from currentSection and column count from GetNumberOfColumnsForRow,
            // which returns levelConfig.numberOfColumns.
            for (int i = 0; i < currentSection.numberOfRows; i++)
            {
                int additionalColumns = GetNumberOfColumnsForRow(i);
                TutorialRow tutorialRow = new TutorialRow() { cells = new List<TutorialCell>(additionalColumns) };
                for (int j = 0; j < additionalColumns; j++)
                {
                    tutorialRow.cells.Add(new TutorialCell());
                }
                step.rows.Add(tutorialRow);
            }
            levelConfig.tutorial.Add(step);
        }
        if (GUILayout.Button("-"))
        {
            if (levelConfig.tutorial.Count > 0)
            {
                levelConfig.tutorial.RemoveAt(levelConfig.tutorial.Count - 1);
            }
        }
        // Rebuilds the step labels "1", "2", and so on only when the step count changes, for
        // example after "+" or "-".
        if (tutorialNames == null || tutorialNames.Length != levelConfig.tutorial.Count)
        {
            tutorialNames = new string[levelConfig.tutorial.Count];
            for (int i = 0; i < levelConfig.tutorial.Count; i++)
            {
                tutorialNames[i] = string.Format("{0}", i + 1);
            }
        }
        // After "-", tutorialStep can point past the last step. SetTutorialCellsVisible and
        // TutorialEditor both check for that before indexing.
        tutorialStep = GUILayout.SelectionGrid(tutorialStep, tutorialNames, tutorialNames.Length);
        
        if (GUILayout.Button("All visible"))
        {
            SetTutorialCellsVisible(true);
        }
        if (GUILayout.Button("All invisible"))
        {
            SetTutorialCellsVisible(false);
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }
    private void SetTutorialCellsVisible(bool setVisible)
    {
        // Does nothing when no step is selected or the selection points past the list.
        if (tutorialStep >= levelConfig.tutorial.Count)
        {
            return;
        }
        foreach (TutorialRow cells in levelConfig.tutorial[tutorialStep].rows)
        {
            foreach(TutorialCell cell in cells.cells)
            {
                cell.isVisible = setVisible;
            }
        }
    }

    protected override void EditOptionsPostCustom()
    {
        EditItemCount("TargetCandies", levelConfig.TargetCandies);
        EditItemGenerator("ItemGenerator", levelConfig.ItemGenerator);
    }

    public override List<ItemKind> GetAllowedItemKindsForTarget()
    {
        return new List<ItemKind>()
            {
                ItemKind.Normal,
                ItemKind.LineHorizontal,
                ItemKind.LineVertical,
                ItemKind.Mega,
                ItemKind.Harvest,
                ItemKind.HarvestWater,
                ItemKind.Cake,
                ItemKind.Fantik,
                ItemKind.BonusTime,
                ItemKind.BonusTurn,
                ItemKind.FlowerDry,
                ItemKind.Tornado
            };
    }

    /// <summary>
    /// Draws the teleport exit icon at each enabled teleport's target cell, on top of the grid.
    /// With cellSize 70 and target column 2, left is 150 and the label starts at x 155.
    /// </summary>
    private void DrawTeleportOut(int cellSize)
    {
        for (int y = 0; y < levelConfig.numberOfRows; y++)
        {
            for (int x = 0; x < levelConfig.numberOfColumns; x++)
            {
                CellConfig cell = levelConfig.GetCell(x, y);
                if (cell.TeleportEnabled())
                {
                    float left = cell.teleport.column*cellSize + 10;
                    float top = cell.teleport.row*cellSize + 10;
                    GUI.Label(new Rect(left + 5, top - 10, cellSize - 5, cellSize + 10), new GUIContent(GetTexture(() => prefabs.teleportOut, "teleportOut")));
                }
            }
        }
    }

    /// <summary>
    /// Shows an availability toggle at the top of the cell. Below it comes a passable toggle for
    /// unavailable cells or a cage toggle for available ones. save runs only when a value actually
    /// changes.
    /// </summary>
    private void SpecialEditor(Color originalColor, int left, int top, int cellSize, CellConfig cell, int x, int y)
    {
        GUI.backgroundColor = originalColor;
        Rect toggleRect = new Rect(left, top, cellSize, 15);
        bool newValue = GUI.Toggle(toggleRect, cell.isAvalable, Localization.Get("CellToggle"));
        if (cell.isAvalable != newValue)
        {
            cell.isAvalable = newValue;
            save();
        }
        if (!cell.isAvalable)
        {
            top += 15;
            toggleRect = new Rect(left, top, cellSize, 15);
            var newPassable = GUI.Toggle(toggleRect, cell.isPassable, Localization.Get("PassableToggle"));
            if (cell.isPassable != newPassable)
            {
                cell.isPassable = newPassable;
                save();
            }
        }
        else
        {
            top += 15;
            toggleRect = new Rect(left, top, cellSize, 15);
            var newCage = GUI.Toggle(toggleRect, cell.cage, Localization.Get("CageToggle"));
            if (cell.cage != newCage)
            {
                cell.cage = newCage;
                save();
            }
        }
    }

    private void TestEditor(Color originalColor, int left, int top, int cellSize, TestCell cell, int x, int y)
    {
        
    }
    /// <summary>
    /// Edits the teleport of an available cell. The cell-sized button moves down 15 px when a
    /// teleport is enabled, making room for the column and row fields. A left click creates the
    /// config if needed and enables it, and a right click disables it. Returns true when either
    /// field does not parse as an int, such as empty text; the coordinates are then left unchanged.
    /// </summary>
    private bool TeleportEditor(CellConfig cell, int top, int left, int cellSize, Color originalColor)
    {
        if (cell.isAvalable)
        {
            int buttonSize = 15;
            Rect addRect;
            int topEnablePos = cell.TeleportEnabled() ? top + buttonSize : top;
            if (GUI.Button(new Rect(left, topEnablePos, cellSize, cellSize), string.Empty))
            {
                // A right click on a cell without a teleport creates nothing, but save still runs.
                if (cell.TeleportEnabled() && Event.current.button == 1)
                {
                    cell.teleport.Disable();
                }
                else
                {
                    if (cell.teleport == null && Event.current.button == 0)
                    {
                        cell.teleport = new TeleportConfig();
                    }
                    if (cell.teleport != null)
                    {
                        cell.teleport.Enable();
                    }
                }
                save();
            }
            GUI.backgroundColor = originalColor;
            if (cell.TeleportEnabled())
            {
                addRect = new Rect(left, top, cellSize/2, buttonSize);
                int newCol;
                // The column field fills the left half of the strip and the row field the right
                // half. Both are written, and saved, only when one of them differs from the stored
                // value.
                if (!int.TryParse(GUI.TextField(addRect, cell.teleport.column.ToString()), out newCol))
                {
                    return true;
                }
                addRect = new Rect(left + cellSize / 2, top, cellSize / 2, buttonSize);
                int newRow;
                if (!int.TryParse(GUI.TextField(addRect, cell.teleport.row.ToString()), out newRow))
                {
                    return true;
                }
                if (newCol != cell.teleport.column || newRow != cell.teleport.row)
                {
                    cell.teleport.column = newCol;
                    cell.teleport.row = newRow;
                    save();
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a new Level GameObject with a LevelConfig component and a rows-by-columns grid. Every
    /// cell is available, holds a Normal item with ColorKind.None and has the Normal cell kind. No
    /// test or tutorial grids are created here.
    /// </summary>
    public override LevelConfigAbstract CreateNewLevel(int rows = 9, int columns = 9)
    {
        GameObject objLevel = new GameObject("Level");
        LevelConfig level = objLevel.AddComponent<LevelConfig>();
        level.numberOfRows = rows;
        level.numberOfColumns = columns;
        level.rows = new List<Row>();
        for (int i = 0; i < rows; i++)
        {
            Row row = new Row();
            row.cells = new List<CellConfig>();
            for (int j = 0; j < columns; j++)
            {
                var cell = new CellConfig { isAvalable = true, startItem = ItemKind.Normal, cellKind = CellKind.Normal, startColor = ColorKind.None };
                row.cells.Add(cell);
            }
            level.rows.Add(row);
        }
        return level;
    }
    protected override void EditCells(Vector2 rectSize, int headerSize)
    {
        // At cellScale 1, cellSize is 70 and paletteWidth is 70*7.25 = 507 px.
        int cellSize = Mathf.RoundToInt(70 * cellScale);
        int brushPerRow = 7;
        int paletteWidth = (int)(cellSize * (brushPerRow + 0.25f));


        // The Palette, Generator and Checkpoint modes keep the right side for their palettes and
        // shrink the map view. Every other mode uses the full width, with the content widened by
        // 1.5 cells plus 10 px plus paletteWidth so the Shift mode row buttons can scroll into
        // view.
        switch (currentMode)
        {
            case LevelEditorMode.Palette:
                DrawPalette(cellSize, paletteWidth, brushPerRow, rectSize);
                scrollPosition = GUI.BeginScrollView(
                    new Rect(0.0f, headerSize, rectSize.x - paletteWidth, rectSize.y - headerSize), scrollPosition,
                    new Rect(0f, 0, MaxNumberOfColumns * cellSize, (levelConfig.numberOfRows + 0.5f) * cellSize), false, false);
                break;
            case LevelEditorMode.Generator:
                if (generator == null)
                {
                    generator = new LevelGenerator(levelConfig);
                }
                generator.DrawGUI(rectSize, paletteWidth, headerSize);
                scrollPosition = GUI.BeginScrollView(
                    new Rect(0.0f, headerSize, rectSize.x - paletteWidth, rectSize.y - headerSize), scrollPosition,
                    new Rect(0f, 0, MaxNumberOfColumns * cellSize, (levelConfig.numberOfRows + 0.5f) * cellSize), false, false);
                break;
            case LevelEditorMode.Checkpoint:
                DrawCheckpointPalette(cellSize, paletteWidth, brushPerRow, rectSize);
                scrollPosition = GUI.BeginScrollView(
                    new Rect(0.0f, headerSize, rectSize.x - paletteWidth, rectSize.y - headerSize), scrollPosition,
                    new Rect(0f, 0, MaxNumberOfColumns*cellSize, (levelConfig.numberOfRows + 0.5f) * cellSize), false, false);
                break;
            default:
                scrollPosition = GUI.BeginScrollView(
                    new Rect(0.0f, headerSize, rectSize.x, rectSize.y - headerSize), scrollPosition,
                    new Rect(0, 0, (MaxNumberOfColumns + 1.5f) * cellSize + 10 + paletteWidth, levelConfig.numberOfRows * cellSize), false, false);
                break;
        }
        if (currentMode == LevelEditorMode.Shift)
        {
            ShiftButtons(cellSize);
        }
        DrawMapInner(cellSize);
        // Closes the scroll view opened in the switch above, so everything DrawMapInner draws uses
        // scroll-content coordinates.
        GUI.EndScrollView();
    }

	/// <summary>
	/// Draws the board row by row. For each available cell it draws the cell kind and the candy in
	/// an order set by the jelly-over-candy rules, then the overlays, then the controls of the
	/// current mode. errorCount is reset on each call, counts missing textures and prefabs, and is
	/// shown as a red button at the end.
	/// </summary>
	public void DrawMapInner(int cellSize)
	{
        if (prefabs == null)
        {
            return;
        }
	    errorCount = 0;
		for (int y = 0; y < levelConfig.numberOfRows; y++)
		{
		    int numberOfColumns = GetNumberOfColumnsForRow(y);
		    if (currentMode == LevelEditorMode.Shift)
            {
                RowButtons(MaxNumberOfColumns, cellSize, y);
            }
			for (int x = 0; x < numberOfColumns; x++)
			{
				CellConfig cell = levelConfig.GetCell(x, y);
				int left = x * cellSize;
				int top = y * cellSize;
				string brushKey = string.Format("{0}x{1}", x, y);
				Color originalColor = GUI.backgroundColor;
				GUI.backgroundColor = Color.clear;

			    float jellyOffsetFactor = cellSize/10f;

				Rect rect = new Rect(left, top, cellSize, cellSize);
				if (cell.isAvalable)
				{
				    // Copies of the loop variables for the lambda. A C# for-loop variable is one
				    // variable shared by all iterations, so the copies keep this cell's
				    // coordinates in the log message.
				    int xForError = x;
				    int yForError = y;
					Texture2D textureCell = GetTexture(() =>
					{
					    GameObject go = prefabs.GetPrefab(cell.cellKind, true);
					    if (go == null && cell.cellKind != CellKind.Normal)
					    {
					        errorCount++;
                            Debug.LogError("Cell gameObject is null or CellKind is not Normal at x: " + xForError + " y: " + yForError + " cellKind: " + cell.cellKind);
					    }
						return go;
					},
						string.Format("{0}x{1}x{2}x{3}xJelly", cell.startItem, cell.startColor, cell.cellKind, currentMode));
					GameObject candyGameObj = prefabs.GetPrefab(cell.startItem, cell.startColor, true);
					string candyTextureKey = string.Format("{0}x{1}x{2}x{3}xCandy", cell.startItem, cell.startColor, cell.cellKind, currentMode);
					Texture2D textureCandy = GetTexture(() => candyGameObj,
						candyTextureKey);
					if (textureCandy == null && cell.startItem != ItemKind.None)
					{
					    errorCount++;
						Debug.LogError("No image for " + cell.startItem + " at x: " + x + " y: " + y);
					}

					// Multi-cell candies are drawn across candyKindX by candyKindY cells, starting
					// from this cell's top-left corner.
					int candyKindX, candyKindY;
                    CandyHelper.GetCandyDimensions(cell.startItem, out candyKindX, out candyKindY);
                    // Jelly normally goes under the candy, and jelly that is over the candy is
                    // drawn after it. Invisible jelly is moved up and left by a tenth of a cell,
                    // which is 7 px at a cellSize of 70.
                    if (!cell.IsJellyOverCandy())
				    {
                        var jellyRect = new Rect(rect);
				        if (cell.IsJellyInvisible())
				        {
				            jellyRect.center -= new Vector2(jellyOffsetFactor, jellyOffsetFactor);
				        }

                        GUI.Label(jellyRect, new GUIContent(textureCell));
                        
				    }
                    if (!cell.IsCellOverCandy())
					{
                        GUI.Label(new Rect(left, top, cellSize * candyKindX, cellSize * candyKindY), new GUIContent(textureCandy));
					}

                    if (cell.IsJellyOverCandy())
                    {
                        GUI.Label(rect, new GUIContent(textureCell));
                    }

					if (cell.cage)
					{
						GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.cagePrefab, "cage", true, brushKey)));
					}
					if (cell.wall)
					{
						GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.wall, "wall", true, brushKey)));
					}
					if (cell.wallHorizontal)
					{
						GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.wallHorizontal, "horizontalWall", true, brushKey)));
					}
					if (cell.changeling)
					{
						GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.changeling, "changeling", true, brushKey)));
					}
					if (cell.collector)
					{
						GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.Collector, "collector", true, brushKey)));
					}
					if (cell.TeleportEnabled())
					{
						Rect teleportRect = new Rect(left + 5, top + cellSize - 35, cellSize - 5, cellSize);
						GUI.Label(teleportRect, new GUIContent(GetTexture(() => prefabs.teleportIn, "teleportIn", true, brushKey)));
					}
					// No icon is drawn for Down gravity, and none is drawn when no gravity prefabs
					// exist.
					if (cell.gravity != GravityDirection.Down && prefabs.gravityPrefabs.Length > 0)
					{
						var tex = GetTexture(() => prefabs.GetGravity(cell.gravity), "gravity" + cell.gravity);
                        if (tex == null)
					    {
					        errorCount++;
                            Debug.LogError("Could not get gravity prefab for cell at x: " + x + " y: " + y);
					    }
						GUI.Label(rect, new GUIContent(tex));
					}
					if (cell.generator == GeneratorState.ForceEnabled)
					{
						GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.generatorOn, "generatorOn")));
					}
					else if (cell.generator == GeneratorState.ForceDisabled)
					{
						GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.generatorOff, "generatorOff")));
					}
				}
				else if (cell.isPassable)
				{
				    GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.passable, "passable")));
				}
				else
				{
				    GUI.Label(rect, new GUIContent(GetTexture(() => prefabs.notAvailable, "notAvailable")));
				}
				switch (currentMode)
				{
					case LevelEditorMode.Palette:
						if (GUI.Button(new Rect(left, top, cellSize, cellSize), string.Empty))
						{
							// A Candy brush paints only when CheckItem allows that item at this
							// cell. Other brushes always paint.
							if (currentBrush != BrushKind.Candy || CheckItem(x, y, currentBrushCandy))
							{
								PaintCell(x, y, currentBrush, currentBrushCandy, currentBrushColor);
								save(true);
							}
						}
						break;
					case LevelEditorMode.Checkpoint:
						GUIContent cont = null;
						// cont stays null when the cell's checkpoint has no brush, and the button
						// is then drawn without content. A left click sets the selected
						// checkpoint, and any other button resets it to 0.
						if (checkpointBrushes.Length > cell.checkpoint)
						{
							cont = checkpointBrushes[cell.checkpoint];
						}
						else
						{
							Debug.LogWarning("No checkpoint brush for: " + cell.checkpoint);
							Debug.LogWarning(checkpointBrushes);
							Debug.LogWarning(cell);
						}
						if (cell.isAvalable && GUI.Button(new Rect(left, top, cellSize, cellSize), cont))
						{
							if (Event.current.button == 0)
							{
								cell.checkpoint = selectedCheckpointBrush;
							}
							else
							{
								cell.checkpoint = 0;
							}
							save(true);
						}
						break;
					case LevelEditorMode.Special:
						SpecialEditor(originalColor, left, top, cellSize, cell, x, y);
						break;
					case LevelEditorMode.Test:
                        TestEditor(originalColor, left, top, cellSize, levelConfig.GetTestCell(x, y), x, y);
						break;
				    case LevelEditorMode.Lives:
						GUI.backgroundColor = originalColor;
                        // A lives field appears only for MovingJelly cells and for Bomb or Tornado
                        // items. Text that does not parse is ignored.
                        if (cell.cellKind == CellKind.MovingJelly || cell.startItem == ItemKind.Bomb || cell.startItem == ItemKind.Tornado)
						{
							Rect addRect = new Rect(left, top, 70, 15);
							int newLives;
							if (int.TryParse(GUI.TextField(addRect, cell.lives.ToString()), out newLives))
							{
								if (newLives != cell.lives)
								{
									cell.lives = newLives;
									save();
								}
							}
						}
				        break;
				    case LevelEditorMode.Teleport:
				        if(TeleportEditor(cell, top, left, cellSize, originalColor))
				        {
				            // Skips the backgroundColor restore at the end of the loop body for
				            // this cell.
				            continue;
				        }
				        break;
				    case LevelEditorMode.Tutorial:
                        TutorialEditor(originalColor, y, x, cell, left, top, cellSize);
				        break;
				}
				GUI.backgroundColor = originalColor;
			}
		}
		DrawTeleportOut(cellSize);
		if (currentMode == LevelEditorMode.Shift)
        {
            for (int x = 0; x < levelConfig.numberOfColumns; x++)
        	{
                ColumnButtons(levelConfig.numberOfRows, cellSize, x);
        	}
        }
        // Each gate is placed with GetShiftedCoords and clamped to non-negative cell positions.
        // Its icon is the output or input image depending on the sign of section. In Gates mode a
        // text field lets section be edited directly.
        foreach (Gate gateConfig in currentSection.gate)
        {

            int gateX;
            int gateY;
            gateConfig.GetShiftedCoords(
                    currentSection.numberOfColumns,
                    currentSection.numberOfRows, 1, 1, out gateX,
                    out gateY);
            gateX = Mathf.Max(0, gateX);
            gateY = Mathf.Max(0, gateY);
            Rect rect = new Rect(gateX * cellSize, gateY * cellSize, cellSize, cellSize);
            GUI.Label(rect, new GUIContent(gateConfig.section > 0 ? prefabs.outputGateEditor : prefabs.inputGateEditor));
            if (currentMode == LevelEditorMode.Gates)
            {
                Rect addRect = new Rect(rect.xMin, rect.yMin, cellSize, 15);
                int newOut;
                if (int.TryParse(GUI.TextField(addRect, gateConfig.section.ToString()), out newOut))
                {
                    if (newOut != gateConfig.section)
                    {
                        gateConfig.section = newOut;
                        save();
                    }
                }
            }
        }
	    // Shows the error total as a red button at a fixed spot in the scroll content, then puts
	    // back the previous GUI colour.
	    if (errorCount > 0)
	    {
            var stored = GUI.color;
	        GUI.color = Color.red;
            Rect area = new Rect(100, 100, 200, 100);
            GUI.Button(area, errorCount + " ERRORs");
	        GUI.color = stored;
            Debug.Log(errorCount);
	    }
	}

    protected override int DrawCustomHeader()
    {
        return 0;
    }

    /// <summary>
    /// The Row+ and Col+ buttons append at the end, and Row- and Col- remove the last one.
    /// RemoveColumn refuses to go below one column.
    /// </summary>
    protected override void DrawMainButtons()
    {
        if (GUILayout.Button("Row+"))
        {
            levelConfig.AddRow(levelConfig.numberOfRows);
            save();
        }
        if (GUILayout.Button("Row-"))
        {
            levelConfig.RemoveRow(levelConfig.numberOfRows - 1);
            save();
        }
        if (GUILayout.Button("Col+"))
        {
            AddColumn(levelConfig.numberOfColumns);
            save();
        }
        if (GUILayout.Button("Col-"))
        {
            RemoveColumn(levelConfig.numberOfColumns - 1);
            save();
        }
    }

    /// <summary>
    /// Shows the visible and can-move toggles of the selected tutorial step for an available cell,
    /// stacked 20 px apart. It returns early when the step, row or cell is missing, for example
    /// when the tutorial grid is smaller than the board.
    /// </summary>
    protected void TutorialEditor(Color originalColor, int y, int x, CellConfig cell, int left, int top, int cellSize)
    {
        GUI.backgroundColor = originalColor;
        if (tutorialStep >= levelConfig.tutorial.Count || levelConfig.tutorial[tutorialStep].rows.Count <= y 
            || levelConfig.tutorial[tutorialStep].rows[y].cells.Count <= x)
        {
            return;
        }
        TutorialCell tutorialCell = levelConfig.tutorial[tutorialStep].rows[y].cells[x];
        if (cell.isAvalable)
        {
            Rect toggleRect = new Rect(left, top, cellSize, 15);
            top += 20;
            bool newValue = GUI.Toggle(toggleRect, tutorialCell.isVisible, "visible");
            if (tutorialCell.isVisible != newValue)
            {
                tutorialCell.isVisible = newValue;
                save();
            }
            toggleRect = new Rect(left, top, cellSize, 15);
            var newCanMove = GUI.Toggle(toggleRect, tutorialCell.canMove, "can move");
            if (tutorialCell.canMove != newCanMove)
            {
                tutorialCell.canMove = newCanMove;
                save();
            }
        }
    }

    /// <summary>
    /// The Tutorial, Special and Generator modes are offered only when ServerLevels.admin is set.
    /// </summary>
    protected override List<LevelEditorMode> GetAllowedEditorModes()
    {
        var baseList = new List<LevelEditorMode>();
        baseList.Add(LevelEditorMode.Palette);
        baseList.Add(LevelEditorMode.Test);
        baseList.Add(LevelEditorMode.Shift);
        baseList.Add(LevelEditorMode.Checkpoint);
        
        baseList.Add(LevelEditorMode.Lives);
        baseList.Add(LevelEditorMode.Teleport);
        baseList.Add(LevelEditorMode.Options);
        if (ServerLevels.admin)
        {
            baseList.Add(LevelEditorMode.Tutorial);
            baseList.Add(LevelEditorMode.Special);
            baseList.Add(LevelEditorMode.Generator);
        }
        return baseList;
    }

    private static int LimitNumberOfColors(int x)
    {
        // Keeps the colour count between 4 and 6, so 3 becomes 4 and 8 becomes 6.
        return Mathf.Clamp(x, 4, 6);
    }

    public override void OnLevelChanged(LevelConfigAbstract level1)
    {
        base.OnLevelChanged(level1);
        levelConfig = level1 as LevelConfig;
    }

    /// <summary>
    /// Every row has the same width, taken from levelConfig.numberOfColumns.
    /// </summary>
    protected override int GetNumberOfColumnsForRow(int row)
    {
        return levelConfig.numberOfColumns;
    }
    protected override bool FixedHeight()
    {
        return true;
    }
    public override int MaxNumberOfColumns { get { return levelConfig.numberOfColumns; } }

    /// <summary>
    /// Draws 32 px buttons below the last row. "x" sits a quarter cell right of column x's left
    /// edge and removes that column. "+" sits a quarter cell left of it and inserts a column before
    /// x. With cellSize 70 and x 2, they are at 157.5 and 122.5.
    /// </summary>
    protected void ColumnButtons(int rowCount, int cellSize, int x)
    {
        if (GUI.Button(new Rect(cellSize*(x + 0.25f), rowCount*cellSize, 32, 32), "x"))
        {
            RemoveColumn(x);
            save();
        }
        if (GUI.Button(new Rect(cellSize * (x - 0.25f), rowCount * cellSize, 32, 32), "+"))
        {
            AddColumn(x);
            save();
        }
    }

    /// <summary>
    /// Draws buttons to the right of row y, half a cell apart. "x" removes the row and "+" inserts
    /// one at y. R randomizes it with numberOfColours, C clears it, ? resets it to defaults, J
    /// fills it with Jelly1 and D fills it with Dummy items. Each button saves straight away.
    /// </summary>
    protected void RowButtons(int columnCount, int cellSize, int y)
    {
        if (GUI.Button(new Rect(columnCount*cellSize, cellSize*(y + 0.25f), 32, 32), "x"))
        {
            levelConfig.RemoveRow(y);
            save();
        }
        if (GUI.Button(new Rect(columnCount * cellSize, cellSize * (y - 0.25f), 32, 32), "+"))
        {
            levelConfig.AddRow(y);
            save();
        }
        if (GUI.Button(new Rect((columnCount + 0.5f) * cellSize, cellSize * (y + 0.25f), 32, 32), "R"))
        {
            RandomizeRow(y, levelConfig.numberOfColours);
            save();
        }
        if (GUI.Button(new Rect((columnCount + 1.0f) * cellSize, cellSize * (y + 0.25f), 32, 32), "C"))
        {
            ClearRow(y);
            save();
        }
        if (GUI.Button(new Rect((columnCount + 1.5f) * cellSize, cellSize * (y + 0.25f), 32, 32), "?"))
        {
            SetDefaultRow(y);
            save();
        }
        if (GUI.Button(new Rect((columnCount + 2.0f) * cellSize, cellSize * (y + 0.25f), 32, 32), "J"))
        {
            SetJellyRow(y);
            save();
        }
        if (GUI.Button(new Rect((columnCount + 2.5f) * cellSize, cellSize * (y + 0.25f), 32, 32), "D"))
        {
            SetDummyRow(y);
            save();
        }
    }

    public void SetJellyRow(int i)
    {
        // The row index is shifted by the section's offsetY before the cells are changed.
        foreach (var cellConfig in currentSection.rows[i + currentSection.offsetY].cells)
        {
            cellConfig.cellKind = CellKind.Jelly1;
        }
    }
    public void SetDummyRow(int i)
    {
        foreach (var cellConfig in currentSection.rows[i + currentSection.offsetY].cells)
        {
            cellConfig.startItem = ItemKind.Dummy;
        }
    }
    /// <summary>
    /// Removes index x from every section row, every test row and every row of each tutorial step,
    /// so all three grids stay the same width. It does nothing when only one column is left. An x
    /// outside any row's range throws.
    /// </summary>
    public void RemoveColumn(int x)
    {
        if (currentSection.numberOfColumns <= 1)
        {
            return;
        }
        currentSection.numberOfColumns--;
        foreach (var row in currentSection.rows)
        {
            row.cells.RemoveAt(x);
        }
        foreach (var row in levelConfig.test.rows)
        {
            row.cells.RemoveAt(x);
        }
        foreach (var row in levelConfig.tutorial)
        {
            foreach (var tutorialRow in row.rows)
            {
                tutorialRow.cells.RemoveAt(x);
            }
        }
    }
    /// <summary>
    /// Inserts a default cell, an empty test cell and an empty tutorial cell at index x in every
    /// row, mirroring RemoveColumn. An x equal to the old column count appends a column.
    /// </summary>
    public void AddColumn(int x)
    {
        currentSection.numberOfColumns ++;
        foreach (var row in currentSection.rows)
        {
            row.cells.Insert(x, LevelConfigBoard.GetDefaultCell());
        }
        foreach (var row in levelConfig.test.rows)
        {
            row.cells.Insert(x, new TestCell());
        }
        foreach (var row in levelConfig.tutorial)
        {
            foreach (var tutorialRow in row.rows)
            {
                tutorialRow.cells.Insert(x, new TutorialCell());
            }
        }
    }

    #endregion
}
