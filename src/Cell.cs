/*
 * Models one square of a match board. It reads its CellConfig from The.level and builds a touch
 * collider and a random background. It then stacks layers on the square: jelly content, moving
 * jelly, cage, walls, collector and teleports, plus the candy it holds. The constructor handles
 * only per-cell layers; PostInitialize must run once every cell exists, because it sets Down by
 * looking up other cells along gravity or through a teleport. FillCandy sends each item kind to an
 * Add method that spawns a prefab and starts its component with this cell. The other queries and
 * kill handlers combine cage, movingJelly and content in a fixed priority.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Cell
{
    /// <summary>
    /// Tutorial lock written by SetTutorial; while false, IsAvailable and so CanMoveUser return
    /// false, but CanFill and CanMove ignore it.
    /// </summary>
    private bool canMove = true;
    /// <summary>
    /// Cleared by SetTutorial; IsVisible also requires the row to lie in the game's visible row
    /// range.
    /// </summary>
    private bool isVisible = true;
    public static float height = 1;

    /// <summary>
    /// Level data for this column and row, fetched once in the constructor; isAvalable, isPassable,
    /// gravity, teleport and the content flags are all read from it.
    /// </summary>
    internal CellConfig cellConfig;
    internal int column;
    internal int row;

    /// <summary>
    /// Position inside the candies holder computed by GetTargetPosition; every prefab this cell
    /// spawns goes here unless a FillCandy offset moves it.
    /// </summary>
    internal Vector3 localPosition;

    /// <summary>
    /// Candy currently on the cell, or null when empty; AddRandomColorCandy and FillCandy read it
    /// right after an Add call to reroll or register the new candy.
    /// </summary>
    internal CandyObject candy;
    /// <summary>
    /// Single content layer such as jelly; AddJelly overwrites it, so only the most recently added
    /// jelly is tracked.
    /// </summary>
    internal CellContent content;

    /// <summary>
    /// Instance created by AddCage and needed by RemoveCage to trigger its destroy animation and
    /// remove it.
    /// </summary>
    private GameObject cageObject;
    /// <summary>
    /// True while a cage is present; it blocks movement and absorbs the next kill before content is
    /// touched.
    /// </summary>
    internal bool cage;

    public MovingJelly movingJelly;

    internal bool collector;

    public int fallCounter;

    /// <summary>
    /// Next cell a candy falls into, set by PostInitialize: the teleport target when a teleport is
    /// configured, otherwise the first reachable cell along gravity, or null when falling is
    /// blocked.
    /// </summary>
    public Cell Down;
    public bool IsGenerator;

    private GameObject tutorialFade;

    internal bool wall;
    internal bool wallHorizontal;

    /// <summary>
    /// Copied from the level data in the constructor.
    /// </summary>
    public int checkpoint = 0;
    /// <summary>
    /// Teleport entrances whose Down points here, added by those entrances' FillNeighbours;
    /// FallBusyByTeleport scans this list.
    /// </summary>
    public List<Cell> teleportsToHere = new List<Cell>();
    
    public HashSet<CandyObject> teleportPassedCandies = new HashSet<CandyObject>();

    public Cell(int column, int row)
    {
        this.column = column;
        this.row = row;
        
        // The.level must already hold the layout, and The.gameLogic.CandiesHolder must exist,
        // before any Cell is built.
        cellConfig = The.level.GetCell(column, row);
        checkpoint = cellConfig.checkpoint;

        localPosition = GetTargetPosition(column, row);

        // Every cell, available or not, gets a touch object named like "3x5" so input can reach
        // it.
        GameObject o = new GameObject(string.Format("{0}x{1}", column, row));
        CandyObjectTouch candyObjectTouch = o.AddComponent<CandyObjectTouch>();
        candyObjectTouch.ManualStart(this);
        BoxCollider boxCollider = o.AddComponent<BoxCollider>();
        // Assigning transform.parent keeps the object's world scale of 1, so a collider sized to
        // the holder's lossy scale covers exactly one board unit of the holder in world space.
        boxCollider.size = The.gameLogic.CandiesHolder.transform.lossyScale;
        boxCollider.transform.parent = The.gameLogic.CandiesHolder;
        // Set after parenting so the position is relative to the candies holder, matching where
        // candies are spawned.
        boxCollider.transform.localPosition = localPosition;

        // Unavailable cells stop here: no background, no jelly, cage, walls or collector.
        if (cellConfig.isAvalable) {

            int count = GamePrefabs.instance.playingObjectBackPrefab.Length;
            // Unity's integer Random.Range excludes the upper bound, so with three background
            // prefabs the index is 0, 1 or 2.
            int randIndex = UnityEngine.Random.Range(0, count);
            GameObject targetedPrefab = GamePrefabs.instance.playingObjectBackPrefab[randIndex];

            // A null slot in the background array simply leaves this cell without a background.
            if (targetedPrefab != null)
            {
                // Pushed one unit further along z so the background sits behind candies at the
                // same x and y.
                GameObject childBack = The.gameLogic.AddChild(targetedPrefab, localPosition + new Vector3(0, 0, 1));
                childBack.AddComponent<PlaygroundBack>();
            }
            
            FillContent();
        }
    }

    public bool IsAvailable() {
        return cellConfig.isAvalable && canMove;
    }

    public bool IsVisible() {
        // Example: with minVisibleRow 2 and maxVisibleRow 10, rows 2 through 10 are visible and
        // rows 1 or 11 are not, whatever isVisible says.
        return isVisible && The.gameLogic.minVisibleRow <= row && !(row > The.gameLogic.maxVisibleRow);
    }

    private void FillContent() {
        // Jelly kinds fill content while MovingJelly fills movingJelly; the cage, wall, horizontal
        // wall and collector flags are independent, so one cell can combine several of them.
        switch (cellConfig.cellKind) {
            case CellKind.Jelly1:
                AddJelly(1);
                break;
            case CellKind.Jelly2:
                AddJelly(2);
                break;
            case CellKind.Jelly3:
                AddJelly(3);
                break;
            case CellKind.Jelly4:
                AddJelly(4);
                break;
            case CellKind.MovingJelly:
                AddMovingJelly();
                break;
        }
        if(cellConfig.cage)
        {
            AddCage();
        }
        if(cellConfig.wall)
        {
            AddWall();
        }
        if(cellConfig.wallHorizontal)
        {
            AddHorizontalWall();
        }
        if (cellConfig.collector) {
            AddCollector();
        }
    }

    //Need to run after all cells are created!!!
    private void AddTeleports()
    {
        AddTeleportEntrance();
        // When the target is outside the grid or unavailable, only the entrance is drawn and an
        // error is logged.
        Cell cell = GetTeleportTarget();
        if (cell != null)
        {
            cell.AddTeleportExit();
        }
        else
        {
            UnityEngine.Debug.LogError("Invalid teleport exit in " + cellConfig.teleport);
        }
    }

    private void AddTeleportEntrance()
    {
        GameObject entrance = The.gameLogic.AddChild(GamePrefabs.instance.teleportIn, localPosition);
        // RotateUsingGravity ignores a null object, so the check below only logs a missing prefab.
        RotateUsingGravity(entrance);
        

        if (entrance == null) {
            UnityEngine.Debug.LogError("Teleport Enterance not found!");
        }
    }
    private void AddTeleportExit()
    {
        GameObject exit = The.gameLogic.AddChild(GamePrefabs.instance.teleportOut, localPosition);
        RotateUsingGravity(exit);
       
        if (exit == null)
        {
            UnityEngine.Debug.LogError("Teleport Exit not found!");
        }
    }

    public override string ToString() {
        return string.Format("{0}x{1}", column, row);
    }

    /// <summary>
    /// Returns the candy in the neighbouring cell, or null when there is no neighbour, a wall
    /// separates them, or the neighbour is empty.
    /// </summary>
    public CandyObject GetNeighbour(int dx, int dy)
    {
        Cell cell = GetNeighbourCell(dx, dy);
        return cell != null ? cell.candy : null;
    }

    /// <summary>
    /// Looks up the cell at this offset and returns null if it is off the grid or a wall lies on
    /// the shared edge.
    /// </summary>
    public Cell GetNeighbourCell(int dx, int dy) {
        Cell result = The.gameLogic.GetCell(column + dx, row + dy);
        if (result != null) {

            // A vertical wall on a cell closes its edge towards column+1: with a wall on 3x4, cell
            // 3x4 asking dx=1 and cell 4x4 asking dx=-1 both get null. Only offsets of exactly 1
            // or -1 are checked.
            if (dx == 1 && wall || dx == -1 && result.wall)
            {
                return null;
            }

            // A horizontal wall closes the edge towards row+1, checked the same way. A diagonal
            // offset is rejected if either its column step or its row step crosses a wall.
            if ((dy == 1 && wallHorizontal) || (dy == -1 && result.wallHorizontal))
            {
                return null;
            }
             
            return result;
        }
        return null;
    }

    /// <summary>
    /// Centres columns around x=0: with 9 columns, column 0 gives x=-4 and column 8 gives x=4.
    /// Fractional inputs are accepted, so in-between positions can be computed too.
    /// </summary>
    public static Vector3 GetTargetPosition(float columnn, float row) {
        float x = columnn - (The.level.numberOfColumns - 1) * 0.5f;
        // In scroll or water mode, rows run straight down from y=0 (row 3 gives y=-3). Otherwise
        // rows are centred: with 9 rows, row 0 gives y=4 and row 8 gives y=-4.
        float y = The.gameLogic.IsScrollMechanics || The.gameLogic.IsWaterMechanics ? -row : -(row - (The.level.numberOfRows - 1) * 0.5f);
        // A small depth step per row, e.g. y=-4 gives z=-0.04, so objects in different rows never
        // share exactly the same depth.
        float z = y / 100;
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Forwards with no offsets and silent false, so the candy appears at the cell's own position.
    /// </summary>
    public void FillCandy(ItemKind startItem, ColorKind? startColor, bool useBestGeneration = false, CellConfig config = null)
    {
        FillCandy(null, null, startItem, startColor, false, config);
    }

    public void FillCandy(int? offsetX, int? offsetY, ItemKind kind, ColorKind? color, bool silent = false, CellConfig initialConfig = null)
    {
        Vector3? newPosition = null;
        // An offset spawns the candy as if it stood at another cell: offsetY -1 on cell 2x5 places
        // it at the 2x4 position while it still belongs to this cell. Without offsets, newPosition
        // stays null and the Add methods fall back to localPosition.
        if (offsetX != null || offsetY != null)
        {
            newPosition = GetTargetPosition(column + (offsetX != null ? offsetX.Value : 0), row + (offsetY != null ? offsetY.Value : 0));
        }
     

        switch (kind)
        {
            case ItemKind.Normal:
                // Colored kinds go through AddRandomColorCandy so that, without a fixed color, a
                // color can be rerolled; see that method.
                AddRandomColorCandy(c => AddNormalCandy(c, newPosition, initialConfig), color);
                break;
            case ItemKind.NormalWithChangeling:
                AddRandomColorCandy(c => AddNormalCandy(c, newPosition, initialConfig), color);
                // Registers the candy just placed on this cell as a changeling.
                The.gameLogic.AddChangeling(candy);
                break;
            case ItemKind.Bomb:
                AddRandomColorCandy(c => AddBombCandy(c, newPosition), color);
                break;
            case ItemKind.LineCandy:
                AddRandomColorCandy(c => AddLineCandy(c, null, newPosition, silent), color);
                break;
            case ItemKind.LineHorizontal:
                AddRandomColorCandy(c => AddLineCandy(c, LineCandyOrientation.Horizontal, newPosition, silent), color);
                break;
            case ItemKind.LineVertical:
                AddRandomColorCandy(c => AddLineCandy(c, LineCandyOrientation.Vertical, newPosition, silent), color);
                break;
            case ItemKind.Fantik:
                AddRandomColorCandy(c => AddFantikCandy(c, newPosition, silent), color);
                break;
            case ItemKind.Harvest:
                AddHarvestCandy(color, newPosition);
                break;
            case ItemKind.HarvestWater:
                AddHarvestWaterCandy(newPosition);
                break;
            case ItemKind.FlowerDry:
                AddFlowerDryCandy(newPosition);
                break;
            case ItemKind.Mega:
                AddMegaCandy(newPosition, silent);
                break;
            case ItemKind.Joker:
                AddJokerCandy(newPosition);
                break;
            case ItemKind.BonusTime:
                // The two bonus kinds differ only in the ItemKind and the fixed value handed to
                // BonusCandy.ManualStart.
                AddRandomColorCandy(c => AddBonusCandy(c, newPosition, initialConfig, ItemKind.BonusTime, 10), color);
                break;
            case ItemKind.BonusTurn:
                AddRandomColorCandy(c => AddBonusCandy(c, newPosition, initialConfig, ItemKind.BonusTurn, 5), color);
                break;
            case ItemKind.BonusBooster:
                // Without a config the booster defaults to SpellKind.Killer.
                AddColorlessBonusCandy(newPosition, initialConfig, ItemKind.BonusBooster, initialConfig != null ? initialConfig.bonusBooster : SpellKind.Killer, 1);
                break;
            case ItemKind.Cake:
                AddCakeCandy(newPosition);
                break;
            case ItemKind.Dummy:
                AddDummyCandy(newPosition);
                break;
            case ItemKind.Creme1:
                AddCreme1();
                break;
            case ItemKind.Creme2:
                AddCreme2();
                break;
            case ItemKind.Creme3:
                AddCreme3();
                break;
            case ItemKind.Creme4:
                AddCreme4();
                break;
            case ItemKind.WaterSource:
                AddWaterSource();
                break;
            case ItemKind.Chocolate:
                AddChocolate();
                break;
            case ItemKind.ChocolateGenerator:
                AddChocolateGenerator();
                break;
            case ItemKind.Gold:
                AddGoldCandy(newPosition);
                break;
            case ItemKind.Negative:
                AddNegativeCandy(newPosition);
                break;
            case ItemKind.Tornado:
                AddTornadoCandy(newPosition);
                break;
            case ItemKind.None:
                break;
            default:
                Debug.Log("Unknown type " + cellConfig.startItem);
                break;
        }

        // A config flag can also mark any spawned item as a changeling, independently of the item
        // kind.
        if ( initialConfig != null && initialConfig.changeling)
        {
            The.gameLogic.AddChangeling(candy);
        }
    }

    /// <summary>
    /// Checks only the level layout, unlike IsAvailable, which also honours the tutorial lock.
    /// </summary>
    public bool CanFill() {
        return cellConfig.isAvalable;
    }

    public void AddNegativeCandy(Vector3? newPosition)
    {
        // If the prefab already carries the component it is reused; otherwise it is added. Either
        // way ManualStart binds it to this cell, and the Gold, Mega, Cake and Line methods below
        // follow the same pattern.
        var newCandy = The.gameLogic.AddChild(GamePrefabs.instance.negativeCandy, newPosition != null ? newPosition.Value : localPosition);

        NegativeCandy negativeCandy = newCandy.GetComponent<NegativeCandy>();
        if (negativeCandy == null)
        {
            negativeCandy = newCandy.AddComponent<NegativeCandy>();
            negativeCandy.ManualStart(this, ItemKind.Negative);
        }
        else {
            negativeCandy.ManualStart(this, ItemKind.Negative);
        }
    }

    public void AddGoldCandy(Vector3? newPosition)
    {
        var newCandy = The.gameLogic.AddChild(GamePrefabs.instance.goldCandy, newPosition != null ? newPosition.Value : localPosition);
        GoldCandy goldCandy = newCandy.GetComponent<GoldCandy>();
        if (goldCandy == null)
        {
            goldCandy = newCandy.AddComponent<GoldCandy>();
            goldCandy.ManualStart(this, ItemKind.Gold);
        }
        else
        {
            goldCandy.ManualStart(this, ItemKind.Gold);
        }
    }

    public void AddMegaCandy(Vector3? newPosition = null, bool silent = false) {

        var newCandy = The.gameLogic.AddChild(GamePrefabs.instance.universalPlayingObjectPrefab, newPosition != null ? newPosition.Value : localPosition);
        MegaCandy megaCandy = newCandy.GetComponent<MegaCandy>();
        if (megaCandy == null)
        {
            megaCandy = newCandy.AddComponent<MegaCandy>();
            megaCandy.ManualStart(this, silent);
        }
        else
        {
            megaCandy.ManualStart(this, silent);
        }
    }

    public void AddJokerCandy(Vector3? newPosition = null) {
        var newCandy = The.gameLogic.AddChild(GamePrefabs.instance.jokerCandy, newPosition != null ? newPosition.Value : localPosition);
        // The joker component is always added, never looked up on the prefab.
        JokerCandy jokerCandy = newCandy.AddComponent<JokerCandy>();
        jokerCandy.ManualStart(this);
    }

    public void AddCakeCandy(Vector3? newPosition) {
        var newCandy = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(ItemKind.Cake, ColorKind.None), newPosition != null ? newPosition.Value : localPosition);
        CakeCandy cc = newCandy.GetComponent<CakeCandy>();
        if (cc == null)
        {
            cc = newCandy.AddComponent<CakeCandy>();
            cc.ManualStart(this);
        }
        else
        {
            cc.ManualStart(this);
        }
    }

    public void AddDummyCandy(Vector3? newPosition) {
        var newCandy = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(ItemKind.Dummy, ColorKind.None), newPosition != null ? newPosition.Value : localPosition);
        // Logs instead of starting a component when AddChild returns null.
        if (newCandy != null)
        {
            DummyCandy dummyCandy = newCandy.AddComponent<DummyCandy>();
            dummyCandy.ManualStart(this);
        }
        else {
            Debug.LogError("Dummy candy not found!");
        }
    }

    public void AddLineCandy(ColorKind? color, LineCandyOrientation? orientation, Vector3? newPosition = null, bool silent = false) {
        // Missing values are filled at random, so a call with both null can produce any color in
        // either orientation.
        if (color == null) {
            color = The.gameLogic.GetRandomColor(null);
        }
        if (orientation == null)
        {
            // A RandomRange result of 0 picks horizontal; any other result picks vertical.
            orientation = The.gameLogic.RandomRange(0, 2) == 0 ? LineCandyOrientation.Horizontal : LineCandyOrientation.Vertical;
        }
        GameObject newPrefab;
        if (orientation == LineCandyOrientation.Horizontal)
        {
            newPrefab = GamePrefabs.instance.GetPrefab(ItemKind.LineHorizontal, color.Value);
        }
        else
        {
            newPrefab = GamePrefabs.instance.GetPrefab(ItemKind.LineVertical, color.Value);
        }

        var newCandy = The.gameLogic.AddChild(newPrefab, newPosition != null ? newPosition.Value : localPosition);
        
        LineCandy lineCandy = newCandy.GetComponent<LineCandy>();
        if (lineCandy == null)
        {
            lineCandy = newCandy.AddComponent<LineCandy>();
            lineCandy.ManualStart(this, color.Value, orientation.Value, silent);
        }
        else
        {
            lineCandy.ManualStart(this, color.Value, orientation.Value, silent);
        }
    }

    /// <summary>
    /// A fixed color other than None is used once without any check. Otherwise a random color is
    /// drawn and the candy is rebuilt until its CanBurn() returns false, for at most 20 attempts.
    /// </summary>
    public void AddRandomColorCandy(Action<ColorKind?> addCandy, ColorKind? color)
    {
        if (color != null && color != ColorKind.None)
        {
            addCandy(color);
            return;
        }

        for (int i = 0; i < 20; i++)
        {
            // The random color pick and the candy creation are wrapped in gameLogic Lock and
            // Unlock on every attempt.
            The.gameLogic.Lock();
            color = The.gameLogic.GetRandomColor(null);

            addCandy(color);
            The.gameLogic.Unlock();
            // Keeps the first candy whose CanBurn() is false; the 20th attempt (i == 19) is kept
            // regardless, so the loop always leaves a candy in place.
            if (candy.CanBurn() == false || i == 19)
            {
                break;
            }
            
            // Copied to a local before ClearCell, so the destroy call does not depend on the
            // cell's candy field afterwards.
            CandyObject tempCandy = candy; 
            candy.ClearCell();
            GameObject.Destroy(tempCandy.gameObject);
        }
    }

    /// <summary>
    /// Returns the started candy, or null after logging when no prefab exists for the color, or
    /// when AddChild returns null.
    /// </summary>
    public NormalCandy AddNormalCandy(ColorKind? color = null, Vector3? position = null, CellConfig initialConfig = null, CandyObject.MovementKind? movementKind = null) {
        if (color == null) {
            color = The.gameLogic.GetRandomColor(null);
        }

        GameObject prefab = GamePrefabs.instance.GetPrefab(ItemKind.Normal, color.Value);

        if(prefab == null) {
           Debug.LogError("Adding NormalCandy for color " + color  +  " failed! Prefab is null!");
           return null;
        }

        var newPlayingObject =  The.gameLogic.AddChild(prefab, position != null ? position.Value : localPosition );

        if (newPlayingObject != null) {
            NormalCandy normalCandy = newPlayingObject.GetComponent<NormalCandy>();
            if (normalCandy == null) {
                normalCandy = newPlayingObject.AddComponent<NormalCandy>();
            }
            // Assigned before ManualStart so the custom movement kind is already in place while
            // the candy initialises.
            normalCandy.customMovementKind = movementKind;
            normalCandy.ManualStart(this, color.Value, initialConfig);
            return normalCandy;
        }

        return null;
    }

    /// <summary>
    /// A color of -1 means no spawn color; any other value is passed to SpawnColor after the
    /// chocolate has started.
    /// </summary>
    public Chocolate AddChocolate(int color = -1) {
        GameObject prefab = GamePrefabs.instance.GetPrefab(ItemKind.Chocolate, ColorKind.None);
        var playObj = The.gameLogic.AddChild(prefab, localPosition);
        var chocolate = playObj.GetComponent<Chocolate>() ?? playObj.AddComponent<Chocolate>();
        chocolate.ManualStart(this);
        if (color != -1)
            chocolate.SpawnColor(color);
        return chocolate;
    }

    public void AddChocolateGenerator() {
        GameObject prefab = GamePrefabs.instance.GetPrefab(ItemKind.ChocolateGenerator, ColorKind.None);
        var playObj = The.gameLogic.AddChild(prefab, localPosition);
        ChocolateGenerator chocolateGenerator = playObj.AddComponent<ChocolateGenerator>();
        chocolateGenerator.ManualStart(this);
    }

    public void AddBonusCandy(ColorKind? color, Vector3? newPosition, CellConfig initialConfig, ItemKind type, int value) {
        if (color == null) {
            color = The.gameLogic.GetRandomColor(null);
        }

        var newPlayingObject = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(type, color.Value), newPosition != null ? newPosition.Value : localPosition);
        BonusCandy bonusCandy = newPlayingObject.AddComponent<BonusCandy>();
        bonusCandy.ManualStart(this, color.Value, initialConfig, type, value);
    }

	public void AddColorlessBonusCandy(Vector3? newPosition, CellConfig initialConfig, ItemKind type, SpellKind booster, int value) {
        // The booster value is cast to ColorKind only to choose the prefab variant for the bonus
        // kind.
        var newPlayingObject = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(type, (ColorKind)booster), newPosition != null ? newPosition.Value : localPosition);
        if (newPlayingObject != null)
        {
            ColorlessBonusCandy colorlessBonusCandy = newPlayingObject.AddComponent<ColorlessBonusCandy>();
            colorlessBonusCandy.ManualStart(this, initialConfig, type, booster, value);
        }
        else {
            Debug.LogError("ColorlessBonus candy not found at position " + column + ":" + row);
        }
    }

    public void AddHarvestCandy(ColorKind? color, Vector3? newPosition) {
        if (color == null) {
            // Harvest candies draw from their own color source, GetRandomHarvestColor, instead of
            // GetRandomColor.
            color = The.gameLogic.GetRandomHarvestColor();
        }

        var newPlayingObject = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(ItemKind.Harvest, color.Value), newPosition != null ? newPosition.Value : localPosition);
        HarvestCandy harvestCandy = newPlayingObject.AddComponent<HarvestCandy>();
        harvestCandy.ManualStart(this, color.Value);
    }

    public void AddHarvestWaterCandy(Vector3? newPosition)
    {
        GameObject prefab = GamePrefabs.instance.GetPrefab(ItemKind.HarvestWater, ColorKind.None);
        var newPlayingObject = The.gameLogic.AddChild(prefab, newPosition != null ? newPosition.Value : localPosition);
        HarvestWaterCandy harvestCandy = newPlayingObject.AddComponent<HarvestWaterCandy>();
        harvestCandy.ManualStart(this);
    }

    public void AddFlowerDryCandy(Vector3? newPosition)
    {
        GameObject prefab = GamePrefabs.instance.GetPrefab(ItemKind.FlowerDry, ColorKind.None);
        var newPlayingObject = The.gameLogic.AddChild(prefab, newPosition != null ? newPosition.Value : localPosition);
        FlowerDryCandy dryCandy = newPlayingObject.AddComponent<FlowerDryCandy>();
        dryCandy.ManualStart(this);
    }

    public void AddFantikCandy(ColorKind? color, Vector3? newPosition = null, bool silent = false) {
        if (color == null) {
            color = The.gameLogic.GetRandomColor(null);
        }

        var newPlayingObject = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(ItemKind.Fantik, color.Value), newPosition != null ? newPosition.Value : localPosition);
        // Fantik, bomb and tornado prefabs must already carry their component, since it is fetched
        // but never added.
        FantikCandy fantikCandy = newPlayingObject.GetComponent<FantikCandy>();
            
        fantikCandy.ManualStart(this, color.Value, silent);
    }

    public void AddBombCandy(ColorKind? color, Vector3? newPosition) {
        if (color == null) {
            color = The.gameLogic.GetRandomColor(null);
        }

        var newPlayingObject = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(ItemKind.Bomb, color.Value), newPosition != null ? newPosition.Value : localPosition);
        BombCandy bombCandy = newPlayingObject.GetComponent<BombCandy>();
        bombCandy.ManualStart(this, color.Value);
    }

    public void AddTornadoCandy(Vector3? newPosition) {
        
        var newPlayingObject = The.gameLogic.AddChild(GamePrefabs.instance.GetPrefab(ItemKind.Tornado, ColorKind.None), newPosition != null ? newPosition.Value : localPosition);
        TornadoCandy tornadoCandy = newPlayingObject.GetComponent<TornadoCandy>();
        tornadoCandy.ManualStart(this);
    }

    /// <summary>
    /// Valid layer counts are 1 to 4. Any other count has no prefab, so an error is logged and the
    /// two-layer prefab is used, while the requested count still goes to ManualStart.
    /// </summary>
    public void AddJelly(int layers) {
        GameObject jellyPrefab = null;

        switch (layers) {
            case 1:
                jellyPrefab = GamePrefabs.instance.GetPrefab(CellKind.Jelly1);
        	   	break;
            case 2:
			    jellyPrefab = GamePrefabs.instance.GetPrefab(CellKind.Jelly2);
                break;
            case 3:
                jellyPrefab = GamePrefabs.instance.GetPrefab(CellKind.Jelly3);
                break;
            case 4:
                jellyPrefab = GamePrefabs.instance.GetPrefab(CellKind.Jelly4);
                break;
        }
        if (jellyPrefab == null) {
            Debug.LogError("No jelly prefab " + layers);
            jellyPrefab = GamePrefabs.instance.GetPrefab(CellKind.Jelly2);
        }

		GameObject newjelly = The.gameLogic.AddChild(jellyPrefab, localPosition);
		Jelly jelly = newjelly.AddComponent<Jelly>();
		// The jelly replaces any earlier content reference before it starts.
		content = jelly;
        jelly.ManualStart(this, layers);
    }

    public void AddCreme1Jelly2() {
        AddCreme1();
        AddJelly(2);
    }

    /// <summary>
    /// Places a Creme2 candy and a two-layer jelly on this cell.
    /// </summary>
    public void AddJelly4() {
        AddCreme2();
        AddJelly(2);
    }

    public void AddCreme1() {
        GameObject cremePrefab = GamePrefabs.instance.GetPrefab(ItemKind.Creme1);
        GameObject newCreme = The.gameLogic.AddChild(cremePrefab, localPosition);
        CremeCandy creme = newCreme.AddComponent<CremeCandy>();
        creme.ManualStart(this, ItemKind.Creme1);
    }

    public void AddCreme2() {


        var cremePrefab = GamePrefabs.instance.GetPrefab(ItemKind.Creme2);
        var newCreme = The.gameLogic.AddChild(cremePrefab, localPosition);
        var creme = newCreme.AddComponent<Creme2Candy>();
        // Each creme level starts with its own kind and the next lower kind, e.g. Creme4 with
        // Creme3 and Creme2 with Creme1.
        creme.ManualStart(this, ItemKind.Creme2, ItemKind.Creme1);
    }

    public void AddCreme3() {
        GameObject cremePrefab = GamePrefabs.instance.GetPrefab(ItemKind.Creme3);
        // A missing prefab falls back to the Creme2 prefab while keeping the Creme3 kinds.
        if (cremePrefab == null) {
            Debug.LogError("No creme3 orefab");
            cremePrefab = GamePrefabs.instance.GetPrefab(ItemKind.Creme2);
        }
        GameObject newCreme = The.gameLogic.AddChild(cremePrefab, localPosition);
        Creme2Candy creme = newCreme.AddComponent<Creme2Candy>();
        creme.ManualStart(this, ItemKind.Creme3, ItemKind.Creme2);
    }

    public void AddCreme4() {
        GameObject cremePrefab = GamePrefabs.instance.GetPrefab(ItemKind.Creme4);
        if (cremePrefab == null) {
            Debug.LogError("No creme3 orefab");
            cremePrefab = GamePrefabs.instance.GetPrefab(ItemKind.Creme2);
        }
        GameObject newCreme = The.gameLogic.AddChild(cremePrefab, localPosition);
        Creme2Candy creme = newCreme.AddComponent<Creme2Candy>();
        creme.ManualStart(this, ItemKind.Creme4, ItemKind.Creme3);
    }

    public void AddWaterSource() {
        GameObject waterSourcePrefab = GamePrefabs.instance.GetPrefab(ItemKind.WaterSource);
        GameObject newWaterSource = The.gameLogic.AddChild(waterSourcePrefab, localPosition);
        WaterSource waterSource = newWaterSource.AddComponent<WaterSource>();
        waterSource.ManualStart(this, ItemKind.WaterSource);
    }

    /// <summary>
    /// Moving jelly is tracked in movingJelly, not content, so checks that look at content alone do
    /// not see it.
    /// </summary>
    public void AddMovingJelly() {
        var newMovingJelly = The.gameLogic.AddChild(GamePrefabs.instance.movingJellyPrefab, localPosition);

        
        if (newMovingJelly != null)
        {
            movingJelly = newMovingJelly.GetComponent<MovingJelly>();
            if (movingJelly == null)
            {
                movingJelly = newMovingJelly.AddComponent<MovingJelly>();
            }

            movingJelly.ManualStart(this);
        }
        else {
            Debug.LogError("movin jelly not found!");
        }
    }

    public void AddCage()
    {
        cageObject = The.gameLogic.AddChild(GamePrefabs.instance.cagePrefab, localPosition);
        // The cage flag is set even if AddChild returns no object.
        cage = true;
    }

    public void AddWall()
    {
        var wall = The.gameLogic.AddChild(GamePrefabs.instance.wall, localPosition);
        // UnityEngine.Object converts to false when null, so the wall flag, and with it the
        // blocking in GetNeighbourCell and GetDownCellRaw, is set only when the prefab was
        // actually created.
        if(wall)
        {
            this.wall = true;
        }
        else
        {
            Debug.LogError("No wall prefab!");
        }
    }

    public void AddHorizontalWall()
    {
        var wall = The.gameLogic.AddChild(GamePrefabs.instance.wallHorizontal, localPosition);
        if (wall)
        {
            wallHorizontal = true;
        }
        else
        {
            Debug.LogError("No wall wallHorizontal!");
        }
    }

    public void AddCollector() {
        var newCollector = The.gameLogic.AddChild(GamePrefabs.instance.Collector, localPosition);
        RotateUsingGravity(newCollector);

        // Set regardless of whether the collector object was created.
        collector = true;
    }

    /// <summary>
    /// Prefabs face down by default; the z rotation turns them towards the cell's gravity: 90
    /// degrees for Right, 180 for Up, 270 for Left.
    /// </summary>
    void RotateUsingGravity(GameObject child)
    {
        if (child != null)
        {
            switch (cellConfig.gravity)
            {
                case GravityDirection.Down:
                    break;
                case GravityDirection.Right:
                    child.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    break;
                case GravityDirection.Up:
                    child.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    break;
                case GravityDirection.Left:
                    child.transform.localRotation = Quaternion.Euler(0, 0, 270);
                    break;
            }
        }
    }


    /// <summary>
    /// Requires a cage created by AddCage, since cageObject is used unchecked.
    /// </summary>
    public void RemoveCage() {
        Animator animator = cageObject.GetComponentInChildren<Animator>();
        if (animator) {
            animator.SetTrigger("Destroy");
        }
        // Destruction waits one second so the Destroy animation can play; the cage flag is cleared
        // at once, so the cell frees up immediately.
        GameObject.Destroy(cageObject, 1F);
        // The cage object serves as the score's source object.
        The.gameLogic.AddScoreNoMult(ScoresSetup.cageKill, cageObject, ColorKind.None, false);
        SoundUtils.PlaySound(SoundFxManager.instance.CageDestroyed, 1);

        cage = false;
    }

    /// <summary>
    /// A killed candy hits layers in order. The moving jelly is notified when killJelly is set,
    /// except during a prekill on a caged cell. A cage then takes the hit instead of content.
    /// Example: caged cell with jelly content, so the cage is removed and the jelly survives.
    /// </summary>
    public void OnCandyKilled(bool prekill, bool killJelly = true) {
        if(movingJelly != null && killJelly) {
            if(!prekill || !cage) {
                movingJelly.OnCandyKilled();
            } 
        }
        if(cage) {
            RemoveCage();
    	} else if (content != null&& killJelly) {
            content.OnCandyKilled();
    	}
    }

    /// <summary>
    /// Removes one protective layer for a combo and reports whether anything was hit. A cage is
    /// removed first, and the content is told to ignore this comboId so the same combo cannot also
    /// clear it.
    /// </summary>
    public bool ClearContent(int comboId) {
        if(cage) {
            RemoveCage();

            if (content != null) {
                content.IgnoreCombo(comboId);
            }
            return true;
        } else if(content != null) {
            content.ClearContent();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the topmost layer reacts, in this order: candy, then moving jelly, then content. A cage
    /// shields the latter two.
    /// </summary>
    public void OnNeighbourKilled(int comboId)
    {
        if (candy != null)
        {
            candy.OnNeighbourKilled(comboId);
        }
        else if (!cage && movingJelly != null)
        {
            movingJelly.OnNeighbourKilled(comboId);
        }
        else if (!cage && content != null)
        {
            content.OnNeighbourKilled(comboId);
        }
    }

    public bool CanMoveUser()
    {
        // Player moves additionally need the tutorial lock open and the cell inside the visible
        // rows.
        return CanMove() && IsAvailable() && IsVisible();
    }

    /// <summary>
    /// Unavailable but passable cells still count as movable here. A cage or an immovable candy
    /// blocks movement. Otherwise moving jelly has the final say, then content, and an empty cell
    /// allows movement.
    /// </summary>
    public bool CanMove() {
        if(!cellConfig.isAvalable && !cellConfig.isPassable) {
            return false;
        }

        if(cage) {
            return false;
        }

        if(candy != null) {
            if (!candy.CanMoveInternal())
            {
                return false;
            }
        }

        if(movingJelly != null) {
            return movingJelly.CanMove();
        } else if(content != null) {
            return content.CanMove();
        }
        return true;
    }

    public bool IsCandyProtected() {
        // Moving jelly protects like a cage, so CanExplode is false for both.
        return cage || movingJelly != null;
    }

    /// <summary>
    /// Unlike CanMove, moving jelly is not consulted here; only visibility, cage and content
    /// decide.
    /// </summary>
    public bool CanBurnCandy() {
        if (!IsVisible()) {
            return false;
        }

        if(cage) {
            return false;
        }

        if (content != null) {
            return content.CanMove();
        }

        return true;
    }

    public bool CanProtectorOrCandyBeRemovedByKillerBooster()
    {
        // True for any visible, available cell that has a protector, or that holds a candy other
        // than Harvest or ChocolateGenerator.
        return IsVisible() && IsAvailable() && (IsCandyProtected() || (candy != null && candy.GetKind() != ItemKind.Harvest && candy.GetKind() != ItemKind.ChocolateGenerator));
    }

    /// <summary>
    /// Must run after every cell exists, because both steps look up other cells through
    /// The.gameLogic.GetCell.
    /// </summary>
    public void PostInitialize() {
        FillNeighbours();
		if ( cellConfig.TeleportEnabled() )
		{
			AddTeleports();
		}
    }

    private void FillNeighbours() {
        // A teleport cell falls into its target instead of the next cell along gravity, and
        // records itself in the target so the target knows which entrances feed it.
        if (TeleportEnabled()) {
            Down = GetTeleportTarget();

            if (Down != null) {
                Down.AddTeleportToHere(this);
            }
        }
        else {
            Down = GetDownCellRaw();
        }
    }

    /// <summary>
    /// Returns true when some other teleport entrance leading here holds a candy that can fall. In
    /// that case the candidate must wait so the two candies do not claim this cell together.
    /// </summary>
    public bool FallBusyByTeleport(Cell candidate) {
        if (teleportsToHere == null || teleportsToHere.Count == 0)
            return false;

        // An entrance that is itself the candidate is never blocked by this check.
        if (teleportsToHere.Contains(candidate))
            return false;

        foreach (Cell entrance in teleportsToHere) {
            if (entrance.candy != null && entrance.candy.CanFallDown()) {
                return true;
            }
        }

        return false;
    }

    void AddTeleportToHere(Cell entrance) {
        teleportsToHere.Add(entrance);        
    }

	public bool TeleportEnabled() {
		return cellConfig != null && cellConfig.TeleportEnabled();
	}

    /// <summary>
    /// Returns null when the configured target lies outside the grid or is unavailable, which
    /// leaves a teleport cell with no Down.
    /// </summary>
    private Cell GetTeleportTarget() {
        Cell teleport = The.gameLogic.GetCell(cellConfig.teleport.column, cellConfig.teleport.row);
        if (teleport == null) {
			return null;
		}

        if (teleport.cellConfig.isAvalable == false) {
            return null;
        }

        return teleport;
    }

    /// <summary>
    /// Walks from this cell along gravity and returns the first available cell, skipping
    /// unavailable but passable gaps. It returns null on walls, the grid edge or a solid
    /// unavailable cell. Example: gravity down on 2x3, 2x4 passable but unavailable, 2x5 available,
    /// so the result is 2x5.
    /// </summary>
    private Cell GetDownCellRaw() {
        int dx;
        int dy;
        cellConfig.gravity.GetOffset(out dx, out dy);

        // The step count is bounded by MaxSize so a long run of passable cells cannot loop
        // forever.
        for (int i = 1; i < The.level.MaxSize; i++) {
        	int newColumn;
        	int newRow;

        	// Moving towards higher rows, the wall sits on the cell being left: step 1 checks this
        	// cell and step 2 checks the skipped gap. Vertical walls work the same way for
        	// movement towards higher columns.
        	if(DirectionExtensions.Vertical(cellConfig.gravity)) {
        		if(dy > 0) {
        			Cell cell = The.gameLogic.GetCell(column, row + dy * (i-1));
        			if(cell != null && cell.wallHorizontal) {
        				return null;
        			}
        		}
        		newColumn = column + dx;
        		newRow = row + dy * i;
        	}else {
        		if(dx > 0) {
        			Cell cell = The.gameLogic.GetCell(column + dx * (i-1), row);
        			if(cell != null && cell.wall) {
        				return null;
        			}
        		}

        		newColumn = column + dx * i;
        		newRow = row + dy;
        	}


        	Cell result = The.gameLogic.GetCell(newColumn, newRow);
            if (result == null) {
                return null;
            }

            // Moving towards lower rows or columns, the wall belongs to the cell being entered,
            // matching the edge rules of GetNeighbourCell.
            if (dy < 0 && result.wallHorizontal) {
                return null;
            }

            if (dx < 0 && result.wall) {
                return null;
            }
            
            // A passable gap is skipped and the next step is tried; any other unavailable cell
            // ends the search.
            if (!result.cellConfig.isAvalable) {
                if(result.cellConfig.isPassable) {
                    continue;
                }
                return null;
            } else {
                return result;
            }
        }
        return null;
    }

    public bool CanShuffle() {
        // Shuffling needs a movable cell that holds a candy which itself agrees to be shuffled.
        return CanMove() && candy != null && candy.CanShuffle();
    }

    public bool CanExplode() {
        return !IsCandyProtected();
    }

    /// <summary>
    /// Strips every layer at once: the candy is burned under a fresh combo id, and the cage, moving
    /// jelly and content are each removed.
    /// </summary>
    public void ActivateKiller() {
        if(candy != null) {
            candy.BurnCoroutine(true, false, The.gameLogic.GenerateComboId());
        }
        if(cage) {
            RemoveCage();
        }
        if(movingJelly != null) {
            movingJelly.Kill();
        }
        if (content != null) {
            content.Kill();
        }
    }

    /// <summary>
    /// Same as ActivateKiller except that the candy is killed directly instead of burned.
    /// </summary>
    public void ActivateJoker() {
        if (candy != null) {
            candy.Kill(true, The.gameLogic.GenerateComboId(), true);
        }

        if (cage) {
            RemoveCage();
        }
        if (movingJelly != null) {
            movingJelly.Kill();
        }
        if (content != null) {
            content.Kill();
        }
    }

    /// <summary>
    /// Weighs the cell for selection: the row number plus its layers. Example: row 5 with a cage
    /// and no other layers gives 305, so lower rows and protected cells rank higher.
    /// </summary>
    public int GetEstimatedScore() {
        int score = row;
        if(content != null) {
            score += content.GetEstimatedScore();
        }
        if(cage) {
            score += 300;
        }
        if(movingJelly != null) {
            score += movingJelly.GetEstimatedScore();
        }
        return score;
    }

    /// <summary>
    /// Only content contributes when this cell is scored as a neighbour.
    /// </summary>
    public int GetNeighbourEstimatedScore() {
        int score = 0;
        if(content != null) {
            score += content.GetNeighbourEstimatedScore();
        }
        return score;
    }

    public void SetFade(bool needFade) {
		// The fade is created at most once; repeated requests reuse the existing instance.
		if (needFade && tutorialFade == null)
		{
			tutorialFade = The.gameLogic.AddChild(GamePrefabs.instance.tutorialFade, localPosition);
		}

		// Logs on every call when the fade prefab is unset, whether a fade was requested or not.
		if ( GamePrefabs.instance.tutorialFade == null )
		{
			Debug.LogError("Tutorial fade = null");
		}

        if (!needFade && tutorialFade != null) {
			GameObject.Destroy(tutorialFade);
        }
    }

    /// <summary>
    /// A hidden tutorial cell is covered by a fade; making it visible again destroys the fade.
    /// </summary>
    public void SetTutorial(bool canMove, bool visible) {
        this.canMove = canMove;
		isVisible = visible;
        SetFade(!isVisible);
    }

    public bool CanPassWater()
    {
        // Water passes only through available cells with no content kind and a candy that lets
        // water pass, or no candy.
        return cellConfig.isAvalable && ((content == null || content.GetCellKind() == CellKind.None) && (candy == null || candy.CanPassWater()));
    }

    public bool HasMovingJelly()
    {
        return movingJelly != null;
    }

    public ColorKind GetColor()
    {
        return candy == null ? ColorKind.None : candy.GetColor();
    }

    public ColorKind GetColorWithoutBestCombo()
    {
        // GetColorForBestMatch returns the color that completes the most ready pairs around this
        // cell, or None if there are none. That color is passed to GetRandomColor as its only
        // entry.
        ColorKind bestMatchColor = GetColorForBestMatch();
        return The.gameLogic.GetRandomColor(new[] { bestMatchColor });
    }

    /// <summary>
    /// Follows the Down chain from this cell through empty cells and cells with dropping candies.
    /// It returns where a candy from here would come to rest, stepping back one cell per candy
    /// already dropping into the chain. Example: chain this, A (dropping), B (empty), C (held candy
    /// stops it) gives cells [this, A, B] and one dropping candy, so the result is A.
    /// </summary>
    public Cell GetPossibleTargetCellForCandy()
    {
        var startCell = this;
        var cells = new List<Cell>();

        int droppingCandy = 0;

        // The loop only starts when this cell is empty or its candy is dropping, so that is the
        // expected state when calling.
        for (Cell nextCell = startCell; nextCell != null && (nextCell.candy == null || nextCell.candy.dropping); nextCell = nextCell.Down)
        {
            if (nextCell.candy != null && nextCell.candy.dropping)
            {
                droppingCandy++;
            }

            // Stops on a repeated cell or when the chain returns to this cell, since teleports can
            // make Down form a cycle.
            if (cells.Contains(nextCell))
            {
                break;
            }

            cells.Add(nextCell);

            if (nextCell.Down == this)
            {
                break;
            }
        }

        // The index is clamped to the list, so more dropping candies than free cells still yields
        // the first cell.
        return cells[Mathf.Clamp(cells.Count - droppingCandy - 1, 0, cells.Count - 1)];
    }

    /// <summary>
    /// Counts, for each color, how many of six neighbour pairs are already two matching candies
    /// that this cell would extend into a line of three. It returns the color with the highest
    /// count, or None when no pair matches.
    /// </summary>
    public ColorKind GetColorForBestMatch()
    {
        List<List<IntPair>> wrapColorsCandies = new List<List<IntPair>>
        {
            new List<IntPair>
            {
                // The pairs are: two to the left, one on each side, two to the right, and the same
                // three shapes vertically.
                new IntPair(-2, 0),
                new IntPair(-1, 0)
            },
            new List<IntPair>
            {
                new IntPair(-1, 0),
                new IntPair(1, 0)
            },
            new List<IntPair>
            {
                new IntPair(1, 0),
                new IntPair(2, 0)
            },

            new List<IntPair>
            {
                new IntPair(0, -2),
                new IntPair(0, -1)
            },
            new List<IntPair>
            {
                new IntPair(0, -1),
                new IntPair(0, 1)
            },
            new List<IntPair>
            {
                new IntPair(0, 1),
                new IntPair(0, 2)
            }
        };

        Dictionary<ColorKind, int> colorsWithMatchCountDictionary = new Dictionary<ColorKind, int>();

        foreach (var wrapCandies in wrapColorsCandies)
        {
            List<ColorKind> colorsWithMatch = new List<ColorKind>();

            ColorKind colorForWrap = ColorKind.None;

            bool isWrapReady = true;

            foreach (var intPair in wrapCandies)
            {
                // Unit steps respect walls through GetNeighbourCell; a missing or walled-off cell
                // makes the pair unusable.
                var cell = GetNeighbourCell(intPair.x, intPair.y);
                if (cell != null)
                {
                    var candyColor = cell.GetColor();

                    // An empty cell or a colorless candy breaks the pair.
                    if (candyColor == ColorKind.None)
                    {
                        isWrapReady = false;
                        break;
                    }

                    if (colorForWrap == ColorKind.None)
                    {
                        colorForWrap = candyColor;
                        continue;

                    }
                    
                    if (colorForWrap != candyColor)
                    {
                        isWrapReady = false;
                        break;
                    }
                }
                else
                {
                    isWrapReady = false;
                    break;
                }
            }

            // At most one color is recorded per pair, so each matching pair adds exactly one to
            // its color's count.
            if (isWrapReady)
            {
                colorsWithMatch.Add(colorForWrap);
            }

            if (colorsWithMatch.Count > 0)
            {
                foreach (var colorWithMatch in colorsWithMatch)
                {
                    if (colorsWithMatchCountDictionary.ContainsKey(colorWithMatch))
                    {
                        colorsWithMatchCountDictionary[colorWithMatch]++;
                    }
                    else
                    {
                        colorsWithMatchCountDictionary[colorWithMatch] = 1;
                    }
                }
            }
        }

        if (colorsWithMatchCountDictionary.Count > 0)
        {
            int maxValue = 0;

            ColorKind bestMatchColor = ColorKind.None;

            foreach (var colorsWithMatchCount in colorsWithMatchCountDictionary)
            {
                // The comparison is strict, so on a tie the color enumerated first keeps the lead.
                // Example: two red pairs and one blue pair give red.
                if (colorsWithMatchCount.Value > maxValue)
                {
                    maxValue = colorsWithMatchCount.Value;
                    bestMatchColor = colorsWithMatchCount.Key;
                }
            }

            return bestMatchColor;
        }

        return ColorKind.None;
    }
}
