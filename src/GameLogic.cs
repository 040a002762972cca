/*
 * Runs one match-three level on a grid of Cell objects. Awake and Start read the level through
 * The, build and fill the board, and prepare win targets, scrolling and water gates; then
 * BeginMission and StartGame release the input block and the lock taken during setup. Each frame
 * Update advances the game timers, lets candies fall and refills generator cells, and once the
 * visible board settles it runs AfterMove and OnUnlock, which resolve chain reactions, check win
 * and loss, refresh hints and scroll the board. Swaps enter through Swap and MakeMove, boosters
 * through CastBooster and OnBoosterUsed, and candies report back through OnDestroyCandy,
 * OnCreateCandy, AddScore and OnWaterFlood. The counters locked, inputIsBlocked, lockedFall,
 * timerLock and processing are only tested against zero, so an increment without its matching
 * release keeps that gate closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#pragma warning disable 109
public partial class GameLogic : GameLogicAbstract
{
  /// <summary>
  /// Height of the board window in rows. A level with more rows scrolls (IsScrollMechanics), and
  /// outside FillCandies the visible range minVisibleRow..maxVisibleRow spans at most this many
  /// rows.
  /// </summary>
  internal const int MaxVerticalVisibleRows = 9;

  /// <summary>
  /// PrepareScroll places these half a cell above the top visible row and below the bottom one;
  /// CalculateBounds shows each border only while rows are hidden beyond it.
  /// </summary>
  public Transform TopBorder;
  public Transform BottomBorder;

  internal CandyObject selectedCandy;

  /// <summary>
  /// Read and cleared by CheckChocolate after each move: if it is still false and the level has no
  /// chocolate timer, chocolate spreads to a neighbour.
  /// </summary>
  internal bool anyChocolateKilled = false;
  internal Tutorial tutorial;

  /// <summary>
  /// Value of passedTime after which Update resets the combo multiplier; ScheduleResetScoreMove
  /// sets it to one second past the latest score, move or settled board.
  /// </summary>
  private float resetScoreMultTime;
  private GameObject inputGateGO;
  private GameObject outputGateGO;
  public Transform Board;
  public Transform CandiesHolder;
  public WaterFlow waterFlow;
  /// <summary>
  /// While non-zero, IsWaterPassable closes output-gate cells to water; input-gate cells stay
  /// passable either way.
  /// </summary>
  private int gateLockCount;
  /// <summary>
  /// Remaining counts of level elements. The TotalNoOf... properties wrap them, and the matching
  /// WinByDestroyAll... checks treat zero or less as done.
  /// </summary>
  internal pint totalNoOfJellies;
  internal pint totalNoOfCreme;
  internal pint totalNoOfMovingJellies;
  internal pint totalNoOfCakes;
  internal Cell[,] cells;
  /// <summary>
  /// ScoreMult is the factor AddScore applies to points, ComboCount the streak length shown in the
  /// GUI; ResetScoreMult sets them back to 1 and 0.
  /// </summary>
  internal int ScoreMult;
  internal int ComboCount;
  private pfloat chocolateNextSpawnTimer;
  /// <summary>
  /// Upper bound for ScoreMult, applied after each increment in AddScore.
  /// </summary>
  private const int MaxCombo = 7;
  /// <summary>
  /// Copy of the level-wide target list made in Awake. CheckTargetCandies checks reachability
  /// against this list, while the lists inside winTargets are the ones counted down during play.
  /// </summary>
  private List<ItemCount> targetCandies;
  private bool killerActivated;
  private bool CheatsAi;
  /// <summary>
  /// Number of candies generated by AddNewCandy while the game is running; item generators fire
  /// when it is a multiple of their interval.
  /// </summary>
  private int generated;
  /// <summary>
  /// Frame of the last AddScore call, used to give all scores in one frame the same multiplier
  /// step.
  /// </summary>
  private int lastScoreMultIncreaseFrame;
  /// <summary>
  /// Nesting count from LockTimer/UnlockTimer; while above zero Update stops advancing passedTime,
  /// the chocolate timer and the hint timer.
  /// </summary>
  private int timerLock;
  /// <summary>
  /// Guards CheckLoseCoroutine against running twice. It is cleared when the game turns out not to
  /// be over, but stays set once Lose is reached, which also makes CanPopupsPauseGame return false.
  /// </summary>
  private bool checkLoseStarted;
  private int totalNoOfJelliesPrev;
  private int totalNoOfChocolatePrev;
  internal GameObject selection;
  internal bool shuffling;
  /// <summary>
  /// Streak-reward state reset by ResetScoreMult: nextScoreAction indexes ScoresSetup.ScoreActions
  /// and streakScoreAccumulator sums the points scored in the current streak.
  /// </summary>
  private int nextScoreAction;
  private int streakScoreAccumulator;
  /// <summary>
  /// Sum of The.level.ChangelingWeights, computed in FillCandies; GenerateNewChangelingObject picks
  /// by weight only when it is positive.
  /// </summary>
  private int totalChangelingWeight;
  /// <summary>
  /// Reward picked by AddScoreNoMult when the streak passes a threshold; AfterMove runs it once and
  /// clears it, and no new reward is picked while one is pending.
  /// </summary>
  private Action scheduledStreakScoreAction;
  /// <summary>
  /// True from the start of CastBooster until OnBoosterUsed; CheckBoosterTutorialAfterCast uses it
  /// to tell a booster still being placed from one already applied.
  /// </summary>
  private bool castingBooster;
  /// <summary>
  /// Changeling count last pushed to the GUI by Update; also returned by TotalNoOfChangelings.
  /// </summary>
  private int lastNumberOfChangeling;
  /// <summary>
  /// When set by SetFixedRandom, RandomRange draws from fixedRandom instead of UnityEngine.Random,
  /// so a seed reproduces the same sequence.
  /// </summary>
  internal bool fixedRandomSeed;
  private System.Random fixedRandom;
  private bool hintShow;
  /// <summary>
  /// Counts game time in Update. CheckHint sets it to minus the hint delay, and Update clears the
  /// hint once it passes GetHintShowTime.
  /// </summary>
  internal pfloat hintTimer;
  /// <summary>
  /// One entry per level win target; IsWin requires every entry to be met.
  /// </summary>
  internal List<WinTargetInternal> winTargets;
  /// <summary>
  /// Set by PrepareWaterGates from The.level.gate; only inputGate is compared directly by
  /// IsInputGate.
  /// </summary>
  internal Gate inputGate;
  internal Gate outputGate;
  private int initialSectionIndex;
  /// <summary>
  /// Inclusive row range of the board window; visibleCells, IsReady, hints and most checks only
  /// look at these rows.
  /// </summary>
  internal int minVisibleRow;
  internal int maxVisibleRow;
  internal int addShiftRows;
  internal int addShiftColumns;
  /// <summary>
  /// Start position of CandiesHolder taken in Awake; ShiftLevel moves the holder relative to it.
  /// </summary>
  private Vector3 originalCandiesHolderPosition;
  /// <summary>
  /// One flag per section checkpoint, so OnWaterFlood applies each checkpoint only once.
  /// </summary>
  private bool[] checkpointUsed;
  /// <summary>
  /// Count from IncProcessing/DecProcessing; ShiftLevel holds one for as long as it scrolls.
  /// </summary>
  private int processing;
  /// <summary>
  /// Rows by which the camera trails the water during the water demo (PrepareScroll and
  /// CalculateBounds).
  /// </summary>
  public int initialScrollShift;
  public WaterFlowRule waterFlowRule;
  /// <summary>
  /// Rows subtracted from the outro scroll limit computed in CalculateBounds.
  /// </summary>
  public int outroScrollOffset;

  [Header("Boosters")]
  public bool useBoosterAnimations;

  [Header("Game strategies")]
  [SerializeField]
  private ShuffleStrategy shuffleStrategy;

  private ScrollState scrollState;
  /// <summary>
  /// Item kinds the camera follows when choosing the top visible row; filled by PrepareWinTargets.
  /// </summary>
  private List<ItemKind> follows;
  private bool waterReachedFinish;
  private TestRunner testRunner;
  /// <summary>
  /// Makes CheckPossibleMovesOnce run a single check per ScheduleCheckPossibleMoves call.
  /// </summary>
  private bool possibleMoveCheckedOnce;
  public float LevelShiftSpeed = 40f;
  private Timer checkLoseTimer = new Timer();
  internal HashSet<CandyObject> changelingCandies = new HashSet<CandyObject>();
  internal List<CandyObject> hint = new List<CandyObject>();
  /// <summary>
  /// Factor applied to frame time in Update; BoosterTimeFreeze sets it to 0.5, so timers run at
  /// half speed.
  /// </summary>
  private float timerScale = 1f;
  public bool alwaysShowTutorial = true;

  [Header("Wait for GameGui.TaskCompleteEffect (in seconds)")]
  public float taskCompleteEffectWaitTime = 2f;

  [Header("Milk Monsters")]
  public int waterAddXbefore = 1;
  public int waterAddYbefore = 1;
  public int waterAddXafter = 1;
  public int waterAddYafter = 1;
  /// <summary>
  /// Seconds WinCoroutine waits for the outro scroll before LevelComplete; SetupSectionArt raises
  /// it to 5 on the last level of a campaign.
  /// </summary>
  private float levelFinishTimer = 1f;
  public ItemKind jokerItem = ItemKind.Joker;
  /// <summary>
  /// Number of candies BoosterJoker turns into jokerItem when cast from CastBooster.
  /// </summary>
  public int jokerCount = 5;
  /// <summary>
  /// Delay set by ScheduleCheckPossibleMoves; CheckPossibleMovesOnce waits for it to end.
  /// </summary>
  private Timer checkMovesTimer = new Timer();

  /// <summary>
  /// Creates the Tutorial component (and a TestRunner in test mode) before base.Awake, zeroes the
  /// level counters, copies the targets and prepares gates, win targets, the candy holder and the
  /// shuffle strategy.
  /// </summary>
  public override void Awake()
  {
    tutorial = gameObject.AddComponent<Tutorial>();
    if (test)
    {
      testRunner = gameObject.AddComponent<TestRunner>();
    }
    base.Awake();

    PrefabLibrary.Add(prefabConfig);
    hintTimer = (pfloat)0f;
    totalNoOfJellies = (pint)0;
    totalNoOfCreme = (pint)0;
    // Chocolate.Instances is static and TotalNoOfChocolate reads its count, so it is emptied
    // before the new board registers its chocolate.
    Chocolate.Instances.Clear();

    totalNoOfMovingJellies = (pint)0;
    totalNoOfCakes = (pint)0;

    moves = (pint)0;
    targetCandies = new List<ItemCount>(The.level.TargetCandies);

    PrepareWaterGates();
    PrepareWinTargets();

    // A level no taller than the window can use the Board itself as the holder; a taller level
    // needs CandiesHolder assigned, or the error is logged and the holder stays null.
    if (CandiesHolder == null)
    {
      if (The.level.numberOfRows <= MaxVerticalVisibleRows)
      {
        CandiesHolder = Board;
      }
      else
      {
        Debug.LogError("GameLogic.CandiesHolder not set");
      }
    }
    if (CandiesHolder != null)
    {
      originalCandiesHolderPosition = CandiesHolder.transform.localPosition;
    }

    InitStrategies();
  }

  /// <summary>
  /// Falls back to a SpiralShuffleStrategy component when none is set in the inspector.
  /// </summary>
  void InitStrategies()
  {
    if (shuffleStrategy == null)
    {
      shuffleStrategy = gameObject.AddComponent<SpiralShuffleStrategy>();
    }
  }

  /// <summary>
  /// Builds winTargets from The.level.allWinTargets, copying each target list, and collects the
  /// item kinds the camera should follow for each condition. Unknown conditions are logged and
  /// skipped.
  /// </summary>
  void PrepareWinTargets()
  {
    winTargets = new List<WinTargetInternal>();

    HashSet<ItemKind> allTargetCandiesKinds = new HashSet<ItemKind>();

    foreach (WinTarget target in The.level.allWinTargets)
    {
      winTargets.Add(new WinTargetInternal()
      {
        targetCandies = new List<ItemCount>(target.TargetCandies),
        winCondition = target.WinCondition
      });
      switch (target.WinCondition)
      {
        case WinCondition.Scores:
          break;
        case WinCondition.DestroyTargetItems:
        case WinCondition.CollectTargetItems:
          foreach (ItemCount itemCont in target.TargetCandies)
          {
            allTargetCandiesKinds.Add(itemCont.ItemKind);
          }
          break;
        case WinCondition.DestroyAllJelly:
          allTargetCandiesKinds.Add(ItemKind.Jelly);
          break;
        case WinCondition.DestroyAllChocolate:
          allTargetCandiesKinds.Add(ItemKind.Chocolate);
          break;
        case WinCondition.ShowTargetItems:
          break;
        case WinCondition.DestroyAllMovingJelly:
          allTargetCandiesKinds.Add(ItemKind.MovingJelly);
          break;
        case WinCondition.DestroyAllCakeCandy:
          allTargetCandiesKinds.Add(ItemKind.Cake);
          break;
        case WinCondition.DestroyAllCreme:
          allTargetCandiesKinds.Add(ItemKind.Creme1);
          allTargetCandiesKinds.Add(ItemKind.Creme2);
          allTargetCandiesKinds.Add(ItemKind.Creme3);
          allTargetCandiesKinds.Add(ItemKind.Creme4);
          break;
        case WinCondition.DestroyAllChangeling:
          allTargetCandiesKinds.Add(ItemKind.AnyChangeling);
          break;
        case WinCondition.WaterReachFinish:
          // Water is followed only when the level has gates; Water_OnlyFollow makes
          // GetTopVisibleRowForFollow track the water height.
          if (IsWaterMechanics)
          {
            allTargetCandiesKinds.Add(ItemKind.Water_OnlyFollow);
          }
          break;
        default:
          Debug.LogError("WinCondition " + target.WinCondition);
          break;
      }
    }

    // A level-defined follow list replaces the kinds derived from the win conditions.
    if (The.level.followCustom.Count > 0)
    {
      follows = The.level.followCustom;
    }
    else
    {
      follows = allTargetCandiesKinds.ToList();
    }
  }

  /// <summary>
  /// Gates whose section is below initialSectionIndex become inputGate, all others outputGate; if
  /// several land on one side, the later gate in the list wins.
  /// </summary>
  void PrepareWaterGates()
  {
    inputGate = null;
    outputGate = null;
    checkpointUsed = new bool[The.section.checkpoints.Count];
    foreach (Gate gate in The.level.gate)
    {
      if (gate.section < initialSectionIndex)
      {
        inputGate = gate;
      }
      else
      {
        outputGate = gate;
      }
    }
  }

  /// <summary>
  /// True when the level defines any gate.
  /// </summary>
  public bool IsWaterMechanics
  {
    get
    {
      return The.level.gate.Count > 0;
    }
  }

  /// <summary>
  /// Counter behind GenerateComboId; ids start at 1 and only grow.
  /// </summary>
  int comboId = 0;

  public int GenerateComboId()
  {
    return ++comboId;
  }

  /// <summary>
  /// Spends a life in campaign play, builds the field, sets up scrolling, then blocks input and
  /// takes one Lock. StartGame releases both later, after a delay, a mission popup or right away.
  /// </summary>
  public override void Start()
  {
    base.Start();

    if (The.gameKind == GameKind.Campaign && !Wealth.HasUnlimitedLives())
    {
      Wealth.Consume(WealthType.LIVES, 1, TransactionType.SpendLife);
    }

    GameGui.instance.SetWinCondition(winTargets);

    ResetScoreMult();

    BoosterPanel.UpdateBoosterButtons();

    minVisibleRow = 0;
    // Example: a 15-row level gives minVisibleRow 0 and maxVisibleRow Min(14, 0 + 9 - 1) = 8.
    maxVisibleRow = Mathf.Min(The.level.numberOfRows - 1, minVisibleRow + MaxVerticalVisibleRows - 1);

    CreateField();
    CalculateBounds();
    // Scrolling is prepared for tall levels and for water levels, which pan to follow the water
    // even when they fit.
    if (IsScrollMechanics || IsWaterMechanics)
    {
      PrepareScroll();
    }
    else
    {
      scrollState = ScrollState.None;
    }

    BlockInput();

    bool showTutorialPopupAtStart = false;
    LevelProgress progress = ProgressLogic.GetLevelProgress(
        The.levelAbstract.levelParameters.campaign,
        The.levelAbstract.levelParameters.index);

    // The tutorial popup shows only with the ShowTutorial flag, and only on a first play unless
    // alwaysShowTutorial is set.
    if (The.config.HasFlag(Flag.ShowTutorial))
    {
      if (alwaysShowTutorial || progress.TimesCompleted <= 0)
      {
        showTutorialPopupAtStart = tutorial.ShowTutorialAtStart();
      }
    }

    if (!test)
    {
      if (winTargets.All(x => x.winCondition == WinCondition.None))
      {
        Debug.LogError("No win condition");
      }
    }

    // Paired with Unlock in StartGame, as is the BlockInput above with UnblockInput.
    Lock();
    // With the preload screen up, the mission start waits 1000 ms.
    if (PreloadScreen.IsShown())
    {
      UIUtils.SetTimeout(()=>
      {BeginMission(showTutorialPopupAtStart);
      },1000, "BeginMission");
    }
    else
    {
      BeginMission(showTutorialPopupAtStart);
    }

    BackgroundSettings bgSettings = BackgroundSettings.GetInstance();
    if (bgSettings != null)
    {
      bgSettings.SetBackground(The.level.backgroundKind);
    }
  }

  /// <summary>
  /// Positions the holder and borders for the starting scroll state: tall levels start at the
  /// bottom for an initial overview, water levels with an input gate start shifted for the water
  /// demo, others start at the follow position. Dev mode skips straight to Default.
  /// </summary>
  void PrepareScroll()
  {
    CandiesHolder.transform.localPosition = new Vector3(-followColumn, followRow);

    Vector3 bottom = Cell.GetTargetPosition(0, maxVisibleRow);
    Vector3 top = Cell.GetTargetPosition(0, minVisibleRow);

    if (BottomBorder != null)
    {
      BottomBorder.transform.localPosition = new Vector2(0, bottom.y - 0.5f);
      BottomBorder.transform.parent = Board.transform;
    }
    if (TopBorder != null)
    {
      TopBorder.transform.localPosition = new Vector2(0, top.y + 0.5f);
      TopBorder.transform.parent = Board.transform;
    }

    if (IsScrollMechanics)
    {
      scrollState = ScrollState.InitialOverview;
      // Example: with 20 rows, GetMaxPossibleTopRow is 11, so the holder starts at y = 11 + 9 / 2
      // + 2 = 17 (integer division).
      CandiesHolder.transform.localPosition = new Vector3(0, GetMaxPossibleTopRow() + MaxVerticalVisibleRows / 2 + 2);
    }
    else
    {
      if (IsWaterMechanics && inputGate != null)
      {
        scrollState = ScrollState.WaterDemo;
        CandiesHolder.transform.localPosition = new Vector3(-followColumn, followRow - initialScrollShift);
      }
      else
      {
        scrollState = ScrollState.Default;
      }

      // Borders are hidden for water levels that do not scroll by height.
      if (BottomBorder != null)
      {
        BottomBorder.gameObject.SetActive(false);
      }
      if (TopBorder != null)
      {
        TopBorder.gameObject.SetActive(false);
      }
    }


    if (dev)
    {
      scrollState = ScrollState.Default;
      CandiesHolder.transform.localPosition = new Vector3(-followColumn, followRow);
    }
  }

  public bool IsScrollMechanics
  {
    get
    {
      return The.level.numberOfRows > MaxVerticalVisibleRows;
    }
  }

  /// <summary>
  /// Dev, editor, test and tutorial starts go straight to StartGame; otherwise the mission popup
  /// appears after one second and calls StartGame when closed.
  /// </summary>
  protected virtual void BeginMission(bool showTutorialPopupAtStart)
  {
    if (dev || The.gameKind == GameKind.Editor || showTutorialPopupAtStart || test)
    {
      StartGame();
      if (showTutorialPopupAtStart)
      {
        StartTutorial(true);
      }
    }
    else
    {
      UIUtils.SetTimeout(() =>
      {        
        MissionPopup.ShowPopup(The.level, StartGame);
      },1000, "MissionPopupShowPopup");
    }
  }


  /// <summary>
  /// The flag is passed to Tutorial.CreateTutorial; a failed start is only logged.
  /// </summary>
  private void StartTutorial(bool shouldGiveFreeBoosters)
  {
    bool r = tutorial.CreateTutorial(shouldGiveFreeBoosters);
    if (!r)
    {
      Debug.LogWarning("Tutorial failed to start!");
    }
  }

  /// <summary>
  /// Allocates the line-effect timestamps and one Cell per grid position, marks generators, runs
  /// each cell's PostInitialize and fills the board. A target count below zero is then replaced by
  /// the number of matching candies on the board.
  /// </summary>
  void CreateField()
  {
    lastLineEffectAtRow = new float[The.level.numberOfRows];
    lastLineEffectAtColumn = new float[The.level.numberOfColumns];
    cells = new Cell[The.level.numberOfRows, The.level.numberOfColumns];
    for (int column = 0; column < The.level.numberOfColumns; column++)
    {
      for (int row = 0; row < The.level.numberOfRows; row++)
      {
        cells[row, column] = new Cell(column, row);
      }
    }
    // Generators are marked before PostInitialize and FillCandies, so both see the final
    // IsGenerator flags.
    SetupCellGenerators();

    foreach (Cell c in cells)
    {
      c.PostInitialize();
    }

    FillCandies();

    foreach (var win in winTargets)
    {
      foreach (var target in win.targetCandies)
      {
        // Example: a target with Count -1 and 12 matching candies after filling gets Count 12.
        if (target.Count < 0)
        {
          target.Count = GetCandyCountOnStart(target);
        }
      }
    }

    SetupSectionArt();

    if (testRunner != null)
    {
      testRunner.ManualStart();
    }
  }


  /// <summary>
  /// Marks generator cells. ForceEnabled cells always generate; in addition, for each gravity
  /// direction, every line along that direction is walked from its edge, and the first available
  /// cell on the line becomes a generator if its gravity matches and it is not ForceDisabled. The
  /// row range is the visible window unless the level disables dynamic border generators.
  /// </summary>
  void SetupCellGenerators()
  {
    for (int column = 0; column < The.level.numberOfColumns; column++)
    {
      for (int row = 0; row < The.level.numberOfRows; row++)
      {
        Cell c = cells[row, column];
        if (c.cellConfig.generator == GeneratorState.ForceEnabled)
        {
          c.IsGenerator = true;
        }
        else
        {
          c.IsGenerator = false;
        }
      }
    }

    foreach (GravityDirection g in Enum.GetValues(typeof(GravityDirection)))
    {
      int topVisibleRealRow = The.level.disableDynamicBorderGenerators ? 0 : Mathf.Max(0, minVisibleRow);
      int bottomVisibleRealRow = The.level.disableDynamicBorderGenerators ? The.level.numberOfRows - 1 : maxVisibleRow;
      int leftColumn = 0;
      int rightColumn = The.level.numberOfColumns - 1;

      // Vertical gravity walks columns as lines with rows inside them; horizontal gravity swaps
      // the two. TransposeIndeces maps each pair to a column and row for direction g.
      int verticalOuterRealStart = g.Vertical() ? leftColumn : topVisibleRealRow;
      int verticalOuterRealEnd = g.Vertical() ? rightColumn : bottomVisibleRealRow;

      int horizontalInnerramStart, horizontalInnerramEnd;
      if (g.Vertical())
      {
        horizontalInnerramStart = topVisibleRealRow;
        horizontalInnerramEnd = bottomVisibleRealRow;
      }
      else
      {
        horizontalInnerramStart = leftColumn;
        horizontalInnerramEnd = rightColumn;
      }
      for (int verticalRel = verticalOuterRealStart; verticalRel <= verticalOuterRealEnd; verticalRel++)
      {
        for (int horizontalRel = horizontalInnerramStart; horizontalRel <= horizontalInnerramEnd; horizontalRel++)
        {
          int column, row;
          g.TransposeIndeces(verticalRel, horizontalRel, rightColumn, topVisibleRealRow,
            topVisibleRealRow + bottomVisibleRealRow, out column, out row);
          Cell c = cells[row, column];
          // An unavailable but passable cell is skipped and the walk continues; an unavailable,
          // impassable one ends the line with no generator.
          if (!c.cellConfig.isAvalable)
          {
            if (c.cellConfig.isPassable)
            {
              continue;
            }
            break;
          }

          if (c.cellConfig.gravity == g)
          {
            if (c.cellConfig.generator != GeneratorState.ForceDisabled)
            {
              c.IsGenerator = true;
            }
          }
          // Only the first available cell on each line is considered, whether or not it matched.
          break;
        }
      }
    }
  }

  /// <summary>
  /// Applies per-level art and water settings: fixed margins for level 1 and the last level of a
  /// campaign, corner decorations around available cells, then the water field with its input and
  /// output gate objects.
  /// </summary>
  void SetupSectionArt()
  {

    #region temp

    if (The.section.levelParameters.index == 1)
    {
      // Level 1 starts with water shifted 15 rows and the camera trailing by 15 rows.
      waterAddYbefore = 15;
      initialScrollShift = 15;
    }
    if (The.campaigns.GetLevelCount(The.section.levelParameters.campaign) == The.section.levelParameters.index)
    {
      levelFinishTimer = 5;
      waterAddYafter = 17;
      outroScrollOffset = 7;
    }

    #endregion temp

    if (GamePrefabs.instance != null && GamePrefabs.instance.cornersPrefab != null)
    {
      bool invert = false;
      Corners cornersPrefab = null;
      cornersPrefab = GamePrefabs.instance.cornersPrefab.corners;
      invert = GamePrefabs.instance.cornersPrefab.invert;

      if (cornersPrefab != null && cornersPrefab.corners.Length > 0)
      {
        // Each corner prefab is placed at the top-left corner of its cell, hence the offset of
        // half a cell left and up.
        cornersPrefab.FillCorners(The.level.numberOfColumns, The.level.numberOfRows, IsAvailableForCorners,
            (x, y, prefab) => { AddChild(prefab, Cell.GetTargetPosition(x, y) + new Vector3(-0.5f, 0.5f)); }, invert);
      }
    }

    if (waterFlow != null && IsWaterMechanics)
    {
      // Water needs the margins and the passability test before the gates are added.
      waterFlow.ManualStart(The.section.numberOfColumns, The.section.numberOfRows, waterAddXbefore, waterAddYbefore,
        waterAddXafter, waterAddYafter, IsWaterPassable);
      foreach (Gate gate in The.section.gate)
      {
        int x, y;
        gate.GetShiftedCoords(The.section.numberOfColumns, The.section.numberOfRows, waterAddXbefore, waterAddYbefore,
          out x, out y);
        if (IsInputGate(gate))
        {
          waterFlow.Add(x, y, inputGate.side);

          GameObject inputGateGo = AddChild(GamePrefabs.instance.inputGate, Cell.GetTargetPosition(x, y));
          if (inputGateGo != null)
          {
            inputGateGo.transform.localRotation = gate.GetRotation();
            this.inputGateGO = inputGateGo;
            // The input gate object is moved down by waterAddYbefore rows from the cell position.
            this.inputGateGO.transform.localPosition = this.inputGateGO.transform.localPosition - new Vector3(0, waterAddYbefore);
          }
        }
        else
        {
          GameObject outputGateGo = AddChild(GamePrefabs.instance.outputGate, Cell.GetTargetPosition(x, y));
          if (outputGateGo != null)
          {
            outputGateGo.transform.localRotation = gate.GetRotation();
            this.outputGateGO = outputGateGo;
          }
        }
      }
    }
  }

  /// <summary>
  /// Cells hold corner art only when available and not starting as a FlowerDry.
  /// </summary>
  bool IsAvailableForCorners(int x, int y)
  {
    Cell c = GetCell(x, y);
    return c != null && c.cellConfig.isAvalable && c.cellConfig.startItem != ItemKind.FlowerDry;
  }

  /// <summary>
  /// Board cells defer to Cell.CanPassWater. Outside the board, water passes beyond the extra
  /// margin (y below -1, x below -1 or above columns + 1, and below the last row only during the
  /// water outro). Gate positions let water through always for the input gate and for the others
  /// only while gateLockCount is zero; any other outside cell is closed.
  /// </summary>
  private bool IsWaterPassable(int x, int y)
  {
    Cell c = GetCell(x, y);
    if (c != null)
    {
      return c.CanPassWater();
    }
    if (y < -1 || (y > The.section.numberOfRows && scrollState == ScrollState.WaterOutro) || x < -1 || x > The.section.numberOfColumns + 1)
    {
      return true;
    }

    foreach (Gate gate in The.section.gate)
    {
      if (gate.FitCoords(The.section.numberOfColumns, The.section.numberOfRows, x, y))
      {
        return IsInputGate(gate) || gateLockCount == 0;
      }
    }
    return false;
  }

  private bool IsInputGate(Gate gate)
  {
    return gate == inputGate;
  }

  /// <summary>
  /// Any gate other than inputGate counts as an output, whether or not it is the stored outputGate.
  /// </summary>
  private bool IsOutputGate(Gate gate)
  {
    return gate != inputGate;
  }

  /// <summary>
  /// Releases the Lock and input block taken in Start, resets the game timers and hint, syncs the
  /// GUI, plays the start sound and raises OnStartLevel.
  /// </summary>
  protected virtual void StartGame()
  {

    Unlock();
    gameStarted = true;
    passedTime = (pfloat)0f;
    chocolateNextSpawnTimer = (pfloat)0f;
    hintTimer = (pfloat)0f;
    hintShow = false;

    UnblockInput();

    GameGui.instance.Sync();

    // Sound
    SoundUtils.PlaySound(SoundFxManager.instance.StartGame, 1f);

    if (OnStartLevel != null)
    {
      OnStartLevel(The.level.levelParameters.campaign, The.level.levelParameters.index);
    }
  }

  /// <summary>
  /// Static events raised with campaign and level index: at level start, at level finish and for
  /// each destroyed candy.
  /// </summary>
  public static event OnLevelHandler OnFinishLevel;
  public static event OnLevelHandler OnStartLevel;
  public static event OnLevelHandler OnDestroyResource;

  public delegate void OnLevelHandler(Campaign campaign, int level);

  /// <summary>
  /// Raised from MakeMove before the game is finished, with the times the level was completed and
  /// the new move count.
  /// </summary>
  public static event OnPlayerMoveHandler OnPlayerMove;

  public delegate void OnPlayerMoveHandler(Campaign campaign, int level, int difficultyLevel, int moves);

  /// <summary>
  /// Ends the current streak: multiplier back to 1, combo to 0 (GUI synced only if they changed),
  /// and the streak reward position and sum cleared.
  /// </summary>
  void ResetScoreMult()
  {
    if (ScoreMult != 1 || ComboCount != 0)
    {
      ScoreMult = 1;
      ComboCount = 0;
      SyncCombo();
    }

    nextScoreAction = 0;
    streakScoreAccumulator = 0;
  }

  void SyncCombo()
  {
    GameGui.instance.Sync();
  }


  /// <summary>
  /// Fills every fillable cell, retrying up to 100 times until the board has a possible move, has
  /// no candies, has a candy that can still fall, or has fewer than 10 cells whose colour is left
  /// to chance. Cells with a fixed start colour are filled first so the random ones can take them
  /// into account.
  /// </summary>
  void FillCandies()
  {
    totalChangelingWeight = 0;
    foreach (CandyWeight cw in The.level.ChangelingWeights)
    {
      totalChangelingWeight += cw.weight;
    }
    int countStartColors = 0;
    foreach (Cell c in cells)
    {
      if (c.CanFill() && c.cellConfig.startItem.HasColor() && c.cellConfig.startColor == ColorKind.None)
      {
        countStartColors++;
      }
    }
    // The window is widened to the whole board while filling so GetPossibleMoves sees every row;
    // the previous bounds are restored afterwards.
    int prevMinVisibleRow = minVisibleRow;
    int prevMaxVisibleRow = maxVisibleRow;
    minVisibleRow = 0;
    maxVisibleRow = The.level.numberOfRows - 1;
    for (int retry = 0; retry < 100; retry++)
    {
      if (retry > 0)
      {
        // A retry removes the fillable candies silently before refilling.
        Debug.Log("Retry fill " + retry);
        foreach (Cell c in cells)
        {
          if (c.candy != null && c.CanFill())
          {
            c.candy.KillSilent();
          }
        }
      }
      foreach (Cell c in cells)
      {
        if (c.CanFill() && c.cellConfig.startColor != ColorKind.None)
        {
          // A failing cell is logged and left as it is, so one bad cell does not stop the fill.
          try
          {
            c.FillCandy(startItem: c.cellConfig.startItem, startColor: c.cellConfig.startColor, useBestGeneration: true,
              config: c.cellConfig);
          }
          catch (Exception e)
          {
            Debug.LogError(e);
          }
        }
      }

      foreach (Cell c in cells)
      {
        if (c.CanFill() && c.cellConfig.startColor == ColorKind.None)
        {
          try
          {
            c.FillCandy(startItem: c.cellConfig.startItem, startColor: default(ColorKind?), useBestGeneration: true,
              config: c.cellConfig);
          }
          catch (Exception e)
          {
            Debug.LogError(e);
          }
        }
      }

      bool someoneCanFall = false;
      bool hasCandies = false;
      foreach (Cell c in cells)
      {
        if (c.CanFill())
        {
          if (c.candy != null)
          {
            hasCandies = true;
          }
          if (c.candy != null && c.candy.CanPossiblyFallDown())
          {
            someoneCanFall = true;
          }
        }
      }
      var possibleMoves = GetPossibleMoves(false);
      // Example: a board of only fixed-colour start cells (count 0) accepts the first fill even
      // with no possible move.
      if (possibleMoves.Count > 0 || !hasCandies || someoneCanFall || countStartColors < 10)
      {
        break;
      }
    }
    minVisibleRow = prevMinVisibleRow;
    maxVisibleRow = prevMaxVisibleRow;
    CheckTargetCandies();
    ResetHintTimer();
  }

  /// <summary>
  /// Counts candies on the board that match the target by FitOnStart.
  /// </summary>
  int GetCandyCountOnStart(ItemCount itemCount)
  {
    int result = 0;
    foreach (Cell c in cells)
    {
      if (c.candy != null && c.candy.FitOnStart(itemCount))
      {
        result++;
      }
    }
    return result;
  }


  /// <summary>
  /// Starts the shuffle strategy coroutine unless one is already running; shuffling is set here and
  /// not cleared in this class. With fewer than three visible candies of any colour, 10 is passed
  /// to the strategy instead of 0.
  /// </summary>
  void Shuffle(ShuffleReason shuffleReason)
  {
    Debug.Log("Making shuffle: " + shuffleReason + " GameEnded: " + gameEnded);
    if (shuffling)
    {
      return;
    }
    shuffling = true;
    bool needChangeColorToSnakeEffect = !EnoughColorsToShuffle();
    StartCoroutine(shuffleStrategy.ShuffleCoroutine(shuffleReason, needChangeColorToSnakeEffect ? 10 : 0));
  }


  /// <summary>
  /// True as soon as some colour appears in three visible cells, the least a match needs.
  /// </summary>
  bool EnoughColorsToShuffle()
  {
    Dictionary<ColorKind, int> d = new Dictionary<ColorKind, int>();

    foreach (Cell c in visibleCells)
    {
      var color = c.GetColor();
      if (color != ColorKind.None)
      {
        if (!d.ContainsKey(color))
        {
          d.Add(color, 0);
        }
        d[color]++;
        if (d[color] >= 3)
        {
          return true;
        }
      }
    }
    return false;
  }


  /// <summary>
  /// True if any visible candy is locked or could still fall straight or diagonally; the first such
  /// cell is logged.
  /// </summary>
  bool IsSomethingFalling()
  {
    foreach (Cell c in visibleCells)
    {
      if (c == null)
      {
        continue;
      }
      if (c.candy == null)
      {
        continue;
      }
      if (c.candy.IsLocked() || c.candy.CanPossiblyFallDown() || c.candy.CanFallDiagonal())
      {
        Debug.Log("Candy can fall down:" + c.column + "x" + c.row + " " + c.candy.IsLocked() + " " +
                  c.candy.CanPossiblyFallDown() + " " + c.candy.CanFallDiagonal());
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Runs the given action only when CheckWin reports no win; CheckWin itself starts the win
  /// sequence when it succeeds.
  /// </summary>
  IEnumerator PreLoseCoroutine(Action onIfNotWin)
  {
    if (!CheckWin())
    {
      onIfNotWin();
    }
    yield break;
  }

  /// <summary>
  /// Must be paired with UnlockTimer; see timerLock.
  /// </summary>
  internal void LockTimer()
  {
    timerLock++;
  }

  internal void UnlockTimer()
  {
    timerLock--;
  }

  bool IsTimerLocked()
  {
    return timerLock > 0;
  }


  /// <summary>
  /// Returns null for coordinates off the board; x is the column and y the row, indexed [row,
  /// column].
  /// </summary>
  public Cell GetCell(int x, int y)
  {
    if (x < 0 || x >= The.level.numberOfColumns || y < 0 || y >= The.level.numberOfRows)
    {
      return null;
    }
    return cells[y, x];
  }

  /// <summary>
  /// For a legal swap, counts the move and takes two locks, one for each candy's flight; each
  /// flight's callback runs CheckActivate, which releases one. Returns false and changes nothing
  /// when the swap is not allowed.
  /// </summary>
  public bool Swap(CandyObject first, CandyObject second)
  {
    if (CanCombo(first, second, true) && The.gameLogic.CanMove())
    {
      MakeMove();
      Lock();
      Lock();

      Cell t1 = first.Cell;
      Cell t2 = second.Cell;
      first.SetReadyFalse();
      second.SetReadyFalse();
      first.ClearCell();
      second.ClearCell();
      first.SetCell(t2, () => { CheckActivate(first, second); }, CandyObject.MovementKind.Fly);
      second.SetCell(t1, () => { CheckActivate(first, second); }, CandyObject.MovementKind.Fly);
      return true;
    }
    else if (dev && !GlobalSetup.bot)
    {
      Cell t1 = first.Cell;
      Cell t2 = second.Cell;
      first.ClearCell();
      second.ClearCell();
      first.SetCell(t2, null, CandyObject.MovementKind.Fly);
      second.SetCell(t1, null, CandyObject.MovementKind.Fly);
      return true;
    }
    return false;
  }

  /// <summary>
  /// Releases one swap lock. Only when both candies report ready does the first try to activate on
  /// the second, with the reverse tried if that fails; both then check for matches.
  /// </summary>
  protected void CheckActivate(CandyObject first, CandyObject second)
  {
    Unlock();
    if (first.IsUnlockedAndReadyInProgress() && second.IsUnlockedAndReadyInProgress())
    {
      if (!first.ActvateOnSwap(second))
      {
        if (second != null && first != null)
        {
          second.ActvateOnSwap(first);
        }
      }
      first.CheckBurn(true);
      second.CheckBurn(true);
    }
  }

  /// <summary>
  /// Counts one move: clears tutorial fade, resolves pending neighbour hits, cancels a scheduled
  /// multiplier reset and the hint, adds the level's time per move, raises OnPlayerMove and re-arms
  /// AfterMove for when the board settles.
  /// </summary>
  void MakeMove()
  {
    tutorial.ClearTutorialFade();
    KillNeighbours();
    // Only cancels a reset scheduled with Invoke; the passedTime-based reset in Update is moved by
    // ScheduleResetScoreMove instead.
    CancelInvoke("ResetScoreMult");
    afterMoveCalled = false;
    CancelHint();
    moves = (pint)((int)moves + 1);
    TimeLimit = (pfloat)((float)TimeLimit + The.level.addTimeForEveryMove);

    if (!gameFinished && OnPlayerMove != null)
    {
      var levelProgress = ProgressLogic.GetLevelProgress(The.levelAbstract.levelParameters.campaign,
        The.levelAbstract.levelParameters.index);
      OnPlayerMove(The.level.levelParameters.campaign, The.level.levelParameters.index,
        levelProgress == null ? 0 : levelProgress.TimesCompleted, moves);
    }

    ResetHintTimer();
    GameGui.instance.Sync();
  }

  /// <summary>
  /// Stops the hint animation on the listed candies and on every candy of the board, then empties
  /// the hint list.
  /// </summary>
  public void CancelHint()
  {
    if ((hint != null))
    {
      foreach (CandyObject c in hint)
      {
        c.StopAnimating();
      }
    }
    hint = new List<CandyObject>();
    foreach (Cell c in cells)
    {
      if (c.candy != null)
      {
        c.candy.StopAnimating();
      }
    }
  }

  public void ResetHintTimer()
  {
    hintShow = false;
    hintTimer = (pfloat)0f;
  }

  /// <summary>
  /// Re-arms the one-shot possible-move check for half a second from now.
  /// </summary>
  public void ScheduleCheckPossibleMoves()
  {
    checkMovesTimer = new Timer(0.5f);
    possibleMoveCheckedOnce = false;
  }

  /// <summary>
  /// CheatsAi allows moves even before the start or after the end.
  /// </summary>
  bool CanMove()
  {
    return CheatsAi || (gameStarted && !gameEnded);
  }

  /// <summary>
  /// True only for orthogonally adjacent candies with no wall between them: the left cell's wall
  /// blocks a horizontal pair and the upper cell's wallHorizontal a vertical pair. Diagonal or
  /// equal positions give false.
  /// </summary>
  public bool AreNeighbours(CandyObject first, CandyObject second)
  {
    bool h = Mathf.Abs(first.Cell.column - second.Cell.column) == 1 && first.Cell.row == second.Cell.row;
    bool v = Mathf.Abs(first.Cell.row - second.Cell.row) == 1 && first.Cell.column == second.Cell.column;
    if (h)
    {
      Cell leftCell = first.Cell.column < second.Cell.column ? first.Cell : second.Cell;
      if (leftCell.wall)
      {
        return false;
      }
    }
    if (v)
    {
      Cell topCell = first.Cell.row < second.Cell.row ? first.Cell : second.Cell;
      if (topCell.wallHorizontal)
      {
        return false;
      }
    }
    return (v || h);
  }

  /// <summary>
  /// A swap is allowed when the candies are adjacent, both movable by the player, and either the
  /// level ignores combos or one of them forms a combo with the other. The check gives the same
  /// answer in either argument order.
  /// </summary>
  internal bool CanCombo(CandyObject first, CandyObject second, bool checkReady)
  {
    if (!AreNeighbours(first, second))
    {
      return false;
    }
    if (!first.CanMoveUser() || !second.CanMoveUser())
    {
      return false;
    }
    if (The.level.ignoreComboOnMove)
    {
      return true;
    }
    return first.CanCombo(second, checkReady) || second.CanCombo(first, checkReady);
  }

  /// <summary>
  /// Exchanges the two candies' cells directly, with no movement, locks or activation.
  /// </summary>
  public void SwapCandyTemp(CandyObject first, CandyObject second)
  {
    Cell t = first.Cell;
    first.Cell = second.Cell;
    second.Cell = t;
    first.Cell.candy = first;
    second.Cell.candy = second;
  }

  #region UnityInterface

  /// <summary>
  /// Per-frame loop. Syncs the GUI when jelly, chocolate or changeling counts change, advances the
  /// timers while play is not paused or blocked, spreads chocolate on its timer, expires the hint,
  /// handles cheat keys, lets candies fall, and once input is free and the board settled runs
  /// AfterMove (once per move) and OnUnlock.
  /// </summary>
  private void Update()
  {
    if (TotalNoOfJellies != totalNoOfJelliesPrev)
    {
      totalNoOfJelliesPrev = TotalNoOfJellies;
      GameGui.instance.Sync();
    }
    if (TotalNoOfChocolate != totalNoOfChocolatePrev)
    {
      totalNoOfChocolatePrev = TotalNoOfChocolate;
      GameGui.instance.Sync();
    }

    if (IsUnlocked() && lastNumberOfChangeling != changelingCandies.Count)
    {
      lastNumberOfChangeling = changelingCandies.Count;
      GameGui.instance.Sync();
    }

    PintHelper.CheckHacking();
    if (!gameStarted)
    {
      return;
    }


    if (waterFlow != null)
    {
      if (scrollState == ScrollState.WaterDemo || scrollState == ScrollState.Default ||
          scrollState == ScrollState.WaterOutro)
      {
        waterFlow.ManualUpdate();
      }
    }

    // Timers advance only during play with no timer lock, no popup, no input block and a settled
    // board, scaled by timerScale.
    if (!gameEnded && gameStarted && !IsTimerLocked() && !IngamePopupGeneral.PopupsShown() && !IsInputLocked())
    {
      if (IsReady())
      {
        float deltaTime = Time.deltaTime * timerScale;
        passedTime = (pfloat)((float)passedTime + deltaTime);
        chocolateNextSpawnTimer = (pfloat)((float)chocolateNextSpawnTimer + deltaTime);
        hintTimer = (pfloat)((float)hintTimer + deltaTime);

        // Example: a score at passedTime 10.2 sets the reset time to 11.2; if nothing scores
        // before then, the multiplier returns to 1.
        if (resetScoreMultTime < (float)passedTime)
        {
          ResetScoreMult();
        }
      }
    }

    // Timed chocolate spreads every ChocolateSpawnDelay seconds; without a timer it spreads from
    // CheckChocolate after moves.
    if (The.level.IsChocolateTimer && (float)chocolateNextSpawnTimer >
        The.level.ChocolateSpawnDelay)
    {
      chocolateNextSpawnTimer = (pfloat)0f;
      Chocolate.EatNeighnour();
    }

    if (hintShow && (float)hintTimer > GetHintShowTime())
    {
      ResetHintTimer();
    }

    Cheats();

    // LockFall (used while scrolling) freezes falling and refilling.
    if (!IsFallLocked())
    {
      Fall();
    }

    if (!IsInputLocked() && IsReady() && !shuffling)
    {
      if (!afterMoveCalled)
      {
        afterMoveCalled = true;
        AfterMove();
      }
      // AfterMove may start new activity, so readiness is checked again before OnUnlock.
      if (IsReady())
      {
        OnUnlock();
      }
    }
  }

  /// <summary>
  /// Runs one queued unlock action per settled frame. With the queue empty, it requests a scroll,
  /// and unless falling is locked, resets the multiplier timer on the first pass, refreshes the
  /// hint and checks win, time-out, tests, possible moves and the bot.
  /// </summary>
  void OnUnlock()
  {
    if (unlockActions.Count > 0)
    {
      var action = unlockActions.Dequeue();
      action();
    }
    else
    {
      StartCoroutine(ShiftLevel());
      if (!IsFallLocked())
      {
        if (!initialReset)
        {
          initialReset = true;
          ScheduleResetScoreMove();
        }
        CheckHintIfUnlocked();
        CheckWin();
        CheckLoseTimeLimit();
        OnNotProcessing();
      }
    }
  }

  /// <summary>
  /// The test runner can hold or finish processing here; otherwise a scheduled possible-move check
  /// runs, the next test starts, or the bot makes its move.
  /// </summary>
  void OnNotProcessing()
  {
    if (testRunner != null)
    {
      if (testRunner.WaitAfter())
      {
        return;
      }
      if (testRunner.CheckFinishTest())
      {
        return;
      }
    }
    if (!gameEnded)
    {
      CheckPossibleMovesOnce();
    }
    if (testRunner != null)
    {
      if (testRunner.RunNextTest())
      {
        return;
      }
    }
    //takes best move
    if (GlobalSetup.bot && !IngamePopupGeneral.PopupsShown())
    {
      CheckPossibleMoves();
    }
  }

  /// <summary>
  /// Runs CheckPossibleMoves once per scheduling, after the half-second delay.
  /// </summary>
  void CheckPossibleMovesOnce()
  {
    if (!possibleMoveCheckedOnce && checkMovesTimer.IsEnded())
    {
      possibleMoveCheckedOnce = true;
      CheckPossibleMoves();
    }
  }

  /// <summary>
  /// Starts true so no AfterMove runs before the first move; MakeMove clears it.
  /// </summary>
  bool afterMoveCalled = true;

  /// <summary>
  /// Resolves the consequences of a move once the board settles, in order: pending streak reward,
  /// neighbour hits, matches, moving jelly, chocolate spread, win, loss, per-candy AfterMove and
  /// changeling recolouring, then tutorial, hint, target reachability and a new possible-move
  /// check.
  /// </summary>
  void AfterMove()
  {
    if (scheduledStreakScoreAction != null)
    {
      scheduledStreakScoreAction();
      scheduledStreakScoreAction = null;
    }
    KillNeighbours();
    CheckBurn();
    MovingJelly.CheckMovingJelly();
    CheckChocolate();
    CheckWin();
    CheckLose();
    ScheduleResetScoreMove();    
    foreach (Cell c in visibleCells)
    {
      if (c.candy != null)
      {
        c.candy.AfterMove();
      }
    }

    // The set is copied and emptied first so changelings registered during recolouring are kept
    // for the next move; each live changeling takes a Lock before its colour change starts.
    var changelings = new List<CandyObject>(changelingCandies);
    changelingCandies.Clear();
    foreach (CandyObject c in changelings)
    {
      if (c != null && !c.killed && c.Cell != null)
      {
        The.gameLogic.Lock();
        StartChangeColor(c);
      }
    }
    tutorial.CheckNextOnCandyMove();

    CheckHintIfUnlocked();
    CheckTargetCandies();

    ScheduleCheckPossibleMoves();
  }

  public void CheckHintIfUnlocked()
  {
    if (The.gameLogic.IsUnlocked())
    {
      CheckHint();
    }
  }

  /// <summary>
  /// Attaches a changeling prefab to the candy and registers it; a null candy is ignored.
  /// </summary>
  public void AddChangeling(CandyObject candy)
  {
    if (candy == null)
    {
      return;
    }
    Changeling ch = NGUITools.AddChild(candy.gameObject, GamePrefabs.instance.changeling).GetComponent<Changeling>();
    SetChangeling(candy, ch);
  }

  public void SetChangeling(CandyObject candy, Changeling changeling)
  {
    The.gameLogic.changelingCandies.Add(candy);
    changeling.transform.parent = candy.transform;
    changeling.candy = candy;
    candy.changeling = changeling;
  }

  /// <summary>
  /// Detaches the changeling object and fires its "Changed" animator trigger.
  /// </summary>
  public void StartChangeColor(CandyObject c)
  {
    c.changeling.transform.parent = null;
    c.changeling.GetComponent<Animator>().SetTrigger("Changed");
  }

  private void ScheduleResetScoreMove()
  {
    resetScoreMultTime = (float)passedTime + 1;
  }

  /// <summary>
  /// Shows a hint once per cycle: the timer starts at minus the delay, and the hint clears when it
  /// passes GetHintShowTime. Example: outside a tutorial it starts at -8 and clears 16 seconds of
  /// game time later.
  /// </summary>
  private void CheckHint()
  {
    if (!hintShow)
    {
      hintShow = true;
      hintTimer = (pfloat)(-GetDelayBeforeHint());
      CheckPossibleMoves();
    }
  }

  /// <summary>
  /// True while the active tutorial step of the level is a booster tutorial; false when there is no
  /// game, tutorial or step.
  /// </summary>
  public static bool IsBoosterTutorialActive()
  {
    if (The.gameLogic == null)
    {
      return false;
    }
    Tutorial tutorial = The.gameLogic.tutorial;
    if (tutorial == null)
    {
      return false;
    }
    var step = tutorial.tutorialStep;
    if (step == null)
    {
      return false;
    }
    return The.level.tutorial[step.Value].tutorialKind == TutorialKind.BoosterTutorial;
  }

  /// <summary>
  /// Finds all legal swaps on the visible board. With some found, it picks the hint (best move for
  /// developers, tutorials or forced calls, otherwise the hint already shown if still valid, else a
  /// random one), shows it when input is free and lets the bot act. With none found, an active
  /// tutorial is disabled, or else the board is shuffled when IsShuffleNeeded agrees. Does nothing
  /// in test mode.
  /// </summary>
  internal void CheckPossibleMoves(bool forceBest = false)
  {
    if (test)
    {
      return;
    }
    List<CandyObject> shownHint = hint;
    CancelHint();

    CheckBurn();

    if (IsBoosterTutorialActive())
    {
      Debug.LogWarning("Booster tutorial Active - so not checking possible moves");
      ResetHintTimer();
      return;
    }

    if (!IsReady())
    {
      Debug.LogWarning("Game is not ready for checking possible moves!");
      ResetHintTimer();
      return;
    }

    List<List<CandyObject>> hints = GetPossibleMoves();
    if (hints.Count > 0)
    {
      Debug.Log("Hint count: " + hints.Count);
      if (GlobalSetup.developer || (tutorial.IsActive() || forceBest))
      {
        Debug.Log("Getting best move:");
        Debug.Log(GlobalSetup.developer);
        Debug.Log(tutorial.IsActive());
        Debug.Log(forceBest);
        hint = GetBestMove(hints);
      }
      else
      {
        // Moves come as ordered pairs, so keeping the old hint needs an exact match of first and
        // second candy.
        hint = shownHint;
        bool hitFound = false;
        foreach (List<CandyObject> h in hints)
        {
          if (hint.Count >= 2 && h[0] == hint[0] && h[1] == hint[1])
          {
            hitFound = true;
          }
        }
        if (!hitFound)
        {
          hint = GetRandomMove(hints);
        }
        Debug.Log("hint: " + hint + "/" + hitFound);
      }
      if (!IsInputLocked())
      {
        Debug.Log("UpdateHint!");
        UpdateHint();
      }
      Debug.Log("ProcessAI for Hints!");
      ProcessAI(hints);
    }
    else if (tutorial.IsActive())
    {
      tutorial.DisableTutorial();
    }
    else
    {
      if (IsShuffleNeeded())
      {
        Shuffle(ShuffleReason.Lose);
      }
    }
  }

  /// <summary>
  /// A shuffle is needed when the game runs, nothing falls and nothing processes, and either the
  /// board lacks three of a colour or the level is not won. The CheckWin call starts the win
  /// sequence if the level is won.
  /// </summary>
  private bool IsShuffleNeeded()
  {
    if (!gameEnded)
    {
      if (!IsSomethingFalling())
      {
        if (!IsProcessing())
        {
          if (EnoughColorsToShuffle())
          {
            if (!CheckWin())
            {
              return true;
            }
            else
            {
              Debug.LogWarning("Game WON - no reason to make Shuffle");
            }
          }
          else
          {
            Debug.LogWarning("Not enought colors on game field - no reason to make Shuffle. Should lose?");
            return true;
          }
        }
        else
        {
          Debug.LogWarning("Something IsProcessing - no reason to make Shuffle");
        }
      }
      else
      {
        Debug.LogWarning("Something IsSomethingFalling - no reason to make Shuffle:" + IsSomethingFalling());
      }
    }
    else
    {
      Debug.LogWarning("Game already ended - no reason to make Shuffle");
    }
    return false;
  }

  /// <summary>
  /// Lists each allowed swap as a two-candy list. Pairs are found from both cells, so each swap
  /// appears twice, once in each order.
  /// </summary>
  List<List<CandyObject>> GetPossibleMoves(bool checkReady = false)
  {
    List<List<CandyObject>> result = new List<List<CandyObject>>();
    foreach (Cell c in visibleCells)
    {
      CandyObject first = c.candy;
      if (first != null && (first.CanMoveUser()))
      {
        foreach (XY n in Neighbours4)
        {
          CandyObject second = c.GetNeighbour(n.x, n.y);
          if ((second != null && CanCombo(first, second, checkReady)))
          {
            var list = new List<CandyObject>();
            list.Add(first);
            list.Add(second);
            result.Add(list);
          }
        }
      }
    }
    return result;
  }

  private static List<CandyObject> GetRandomMove(List<List<CandyObject>> hints)
  {
    return hints[UnityEngine.Random.Range(0, hints.Count)];
  }

  internal static bool LockLog = false;

  public struct XY
  {
    internal int x, y;
  }

  /// <summary>
  /// Orthogonal offsets (left, right, up, down); row indexes grow downwards.
  /// </summary>
  public static XY[] Neighbours4 = new XY[]
  {
    new XY() {x = -1, y = 0}, //left
    new XY() {x = 1, y = 0}, //right
    new XY() {x = 0, y = -1}, //up
    new XY() {x = 0, y = 1} //down
  };

  public static XY[] Neighbours8 = new XY[]
  {
    //normal
    new XY() {x = -1, y = 0}, new XY() {x = 1, y = 0},
    new XY() {x = 0, y = -1}, new XY() {x = 0, y = 1},
    //diagonal
    new XY() {x = -1, y = -1}, new XY() {x = 1, y = -1},
    new XY() {x = -1, y = 1}, new XY() {x = 1, y = 1}
  };

  /// <summary>
  /// Makes the best swap when the AI cheat is on, or for the bot when input is free, no popup shows
  /// and half a second has passed since its last move. On time-limited levels each AI move costs 2
  /// seconds.
  /// </summary>
  void ProcessAI(List<List<CandyObject>> hints)
  {
    if (CheatsAi || (GlobalSetup.bot && !IsInputLocked() && !IngamePopupGeneral.PopupsShown() &&
        (aiTimer == null || aiTimer.IsEnded())))
    {
      aiTimer = new Timer(0.5f);
      List<CandyObject> better = GetBestMove(hints);
      if (better != null)
      {
        Swap(better[0], better[1]);
        if (The.level.IsTimeLimit)
        {
          passedTime = (pfloat)((float)passedTime + 2);
        }
      }
    }
  }

  private Timer aiTimer;

  /// <summary>
  /// Returns the pair with the highest GetComboScore, keeping the first on ties, or null for an
  /// empty list.
  /// </summary>
  List<CandyObject> GetBestMove(List<List<CandyObject>> hints)
  {
    int best = int.MinValue;
    List<CandyObject> bestH = null;
    foreach (List<CandyObject> h in hints)
    {
      int estimation = GetComboScore(h[0], h[1]);
      if (estimation > best)
      {
        best = estimation;
        bestH = h;
      }
    }
    return bestH;
  }

  /// <summary>
  /// Estimate of a swap: both candies' own estimated scores plus the first candy's estimate for
  /// swapping with the second.
  /// </summary>
  int GetComboScore(CandyObject first, CandyObject second)
  {
    int result = first.GetEstimatedScore() + second.GetEstimatedScore();
    result += first.GetSwapEstimation(second);
    return result;
  }

  /// <summary>
  /// Restarts each hinted candy's animation after the hint delay and lets the tutorial place its
  /// finger.
  /// </summary>
  public void UpdateHint()
  {
    if ((hint != null))
    {
      foreach (CandyObject c in hint)
      {
        c.StopAnimating();
        c.AnimateIn(GetDelayBeforeHint());
      }
      tutorial.CheckFinger(hint);
    }
  }

  /// <summary>
  /// Hints animate at once during a tutorial and after 8 seconds otherwise.
  /// </summary>
  float GetDelayBeforeHint()
  {
    return tutorial.IsActive() ? 0 : 8;
  }

  float GetHintShowTime()
  {
    return 8;
  }

  /// <summary>
  /// Developer keys, active only when GlobalSetup.cheats is set: F10 shuffles, F11 wins, F6 places
  /// a mega candy, F11 with the extra GetKeyDown arguments either loses or uses up all moves and
  /// time, F12 toggles the AI and raises the move limit to 1000000, F8 adds 1000 rubies, F7 shows
  /// the best hint.
  /// </summary>
  void Cheats()
  {
    GlobalLogic.Cheats();

    if (!GlobalSetup.cheats)
    {
      return;
    }
    if (Utils.GetKeyDown(KeyCode.F10))
    {
      Shuffle(ShuffleReason.Test);
    }

    if (Utils.GetKeyDown(KeyCode.F11))
    {
      Win();
      LevelComplete();
    }

    if (Utils.GetKeyDown(KeyCode.F6))
    {
      BoosterMegaCandy();
    }

    if (Utils.GetKeyDown(KeyCode.F11, false, true))
    {
      Lose(LostCondition.MovesOut);
    }

    if (Utils.GetKeyDown(KeyCode.F11, false, false, true))
    {
      moves = MoveLimit;
      passedTime = (pfloat)TimeLimit.GetValue();
      GameGui.instance.Sync();
    }

    if (Utils.GetKeyDown(KeyCode.F12))
    {
      CheatsAi = !CheatsAi;
      MoveLimit = (pint)1000000;
      CheckPossibleMoves();
    }

    if (Utils.GetKeyDown(KeyCode.F8))
    {
      Wealth.AddLocally(WealthType.RUBIES, 1000, TransactionType.Cheats, DateTime.UtcNow);
    }

    if (Utils.GetKeyDown(KeyCode.F7))
    {
      BoosterBestHint();
    }
  }

  /// <summary>
  /// Starts the win sequence and returns true when the level is won; false before the start, after
  /// the end, with the AI cheat, or when PintHelper reports WasHacked.
  /// </summary>
  bool CheckWin()
  {
    if (!gameStarted || gameEnded || CheatsAi || PintHelper.WasHacked)
    {
      return false;
    }
    bool won = IsWin();
    if (won)
    {
      Win();
      return true;
    }
    return false;
  }

  internal static readonly bool HintDebug = false;

  /// <summary>
  /// Every win target must be met. A target with WinCondition.None or an unknown condition is never
  /// met, so it blocks the win; an empty target list counts as won.
  /// </summary>
  private bool IsWin()
  {
    foreach (var winTargetInternal in winTargets)
    {
      bool hasWin = false;
      switch (winTargetInternal.winCondition)
      {
        case WinCondition.None:
          break;
        case WinCondition.Scores:
          if (WinByScores())
          {
            hasWin = true;
          }
          break;
        case WinCondition.DestroyTargetItems:
        case WinCondition.CollectTargetItems:
        case WinCondition.ShowTargetItems:
          if (WinByEmptyTargetItems(winTargetInternal.targetCandies))
          {
            hasWin = true;
          }
          break;
        case WinCondition.DestroyAllJelly:
          if (WinByDestroyAllJelly())
          {
            hasWin = true;
          }
          break;
        case WinCondition.DestroyAllChocolate:
          if (WinByDestroyAllChocolate())
          {
            hasWin = true;
          }
          break;
        case WinCondition.DestroyAllMovingJelly:
          if (WinByDestroyAllMovingJelly())
          {
            hasWin = true;
          }
          break;
        case WinCondition.DestroyAllCakeCandy:
          if (WinByDestroyAllCakeCandy())
          {
            hasWin = true;
          }
          break;
        case WinCondition.DestroyAllCreme:
          if (WinByDestroyAllCreme())
          {
            hasWin = true;
          }
          break;
        case WinCondition.DestroyAllChangeling:
          if (WinByDestroyAllChangeling())
          {
            hasWin = true;
          }
          break;
        case WinCondition.WaterReachFinish:
          if (GetReachedGateByWater(false) != null)
          {
            hasWin = true;
          }
          break;
        default:
          Debug.LogError("Unknown " + The.level.WinCondition);
          break;
      }
      if (!hasWin)
      {
        return false;
      }
    }

    GameGui.instance.Sync();

    return true;
  }

  private bool WinByEmptyTargetItems(List<ItemCount> targetItems)
  {
    foreach (ItemCount ic in targetItems)
    {
      if (ic.Count > 0)
      {
        return false;
      }
    }
    return true;
  }

  private bool WinByDestroyAllChocolate()
  {
    return TotalNoOfChocolate <= 0;
  }

  private bool WinByDestroyAllJelly()
  {
    return TotalNoOfJellies <= 0;
  }

  private bool WinByDestroyAllMovingJelly()
  {
    return TotalNoOfMovingJellies <= 0;
  }

  private bool WinByDestroyAllCakeCandy()
  {
    return TotalNoOfCakes <= 0;
  }

  private bool WinByDestroyAllCreme()
  {
    return TotalNoOfCreme <= 0;
  }

  /// <summary>
  /// Changelings count only when no Lock is held, since recolouring takes a Lock per changeling.
  /// </summary>
  private bool WinByDestroyAllChangeling()
  {
    return IsUnlocked() && changelingCandies.Count == 0;
  }

  private bool WinByScores()
  {
    return (int)score >= The.level.TargetScore;
  }

  /// <summary>
  /// Ends the game once; later calls are ignored.
  /// </summary>
  public override void Win()
  {
    if (gameEnded)
    {
      return;
    }
    base.Win();
    gameEnded = true;
    StartCoroutine(WinCoroutine());
  }

  /// <summary>
  /// Win sequence: blocks input and game UI, plays the task-complete effect on a real-time pause,
  /// clears remaining specials, then converts leftover moves or time into line candies in batches,
  /// detonating after each batch, and finally scrolls the water outro if the water reached the
  /// finish before LevelComplete.
  /// </summary>
  IEnumerator WinCoroutine()
  {
    Utils.SetTimeScale(GlobalSetup.GetTimeScale());

    BlockInput();
    BoosterPanel.DisableAllButtons();
    GameGui.instance.DisableGameUI();

    yield return new WaitForSeconds(0.55f);

    if (!SoundUtils.IsVoicesMuted())
    {
      SoundUtils.PlaySound(SoundFxManager.instance.winCoroutineStart, 1f);
    }

    if (GameGui.instance.TaskCompleteEffect != null)
    {
      GameGui.instance.TaskCompleteEffect.SetActive(true);
      
      GameLogicAbstract.Pause();
      RealTimer t = new RealTimer(taskCompleteEffectWaitTime);
      while (!t.IsEnded())
      {
        yield return null;
      }
      GameLogicAbstract.Unpause();
      GameGui.instance.TaskCompleteEffect.SetActive(false);
    }

    Utils.SetTimeScale(1.2f);
    // At least five colours during the finale.
    SetNumberOfColours(Mathf.Max(The.level.numberOfColours, 5));

    yield return StartCoroutine(WaitForCrash());

    int bonusForTime = 3;

    // Example: with a move limit and 4 moves left, 4 line candies; with a time limit and 10
    // seconds left, 10 / 3 = 3 candies.
    int bonusCandies = The.level.IsMoveLimit ? LeftMoves
      : The.level.IsTimeLimit ? (TimeLeft / bonusForTime)
      : 0;
    while (bonusCandies > 0)
    {
      int createdCandies = 0;
      float delay = 0.1f;
      // A batch holds at most 27 candies; each one waits a delay that shrinks by a quarter per
      // candy, 0.1, 0.075, 0.05625 s, and so on.
      while (bonusCandies > 0 && createdCandies < 27)
      {
        List<NormalCandy> possibleCandies = new List<NormalCandy>();
        foreach (Cell c in The.gameLogic.visibleCells)
        {
          NormalCandy n = c.candy as NormalCandy;
          if (n != null)
          {
            possibleCandies.Add(n);
          }
        }
        if (possibleCandies.Count > 0)
        {
          // Time-limited levels spend 3 seconds per bonus candy and use up any remainder below 3
          // seconds.
          if (!The.level.IsMoveLimit && The.level.IsTimeLimit)
          {
            passedTime = (pfloat)((float)passedTime + bonusForTime);
            if (TimeLeft < bonusForTime)
            {
              passedTime = (pfloat)((float)passedTime + TimeLeft);
            }
          }
          bonusCandies--;
          createdCandies++;
          // MakeMove counts each bonus candy as a move, which lowers the moves left.
          MakeMove();
          NormalCandy victim = possibleCandies[UnityEngine.Random.Range(0, possibleCandies.Count)];
          ColorKind color = victim.GetColor();
          Cell cell = victim.Cell;
          victim.KillSilent();
          LineCandyOrientation orientation =
            The.gameLogic.RandomRange(0, 2) == 0 ? LineCandyOrientation.Horizontal : LineCandyOrientation.Vertical;
          cell.AddLineCandy(color == ColorKind.None ? default(ColorKind?) : color, orientation);
          yield return new WaitForSeconds(delay);
          delay *= 0.75f;
        }
        else
        {
          break;
        }
      }
      // A batch with no normal candy to convert ends the finale, even if bonuses remain.
      if (createdCandies == 0)
      {
        break;
      }
      yield return StartCoroutine(WaitForCrash());
    }

    yield return new WaitForSeconds(0.5f);
    if (waterReachedFinish)
    {
      LevelShiftSpeed += 10;
      scrollState = ScrollState.WaterOutro;
      StartCoroutine(ShiftLevel());
      yield return new WaitForSeconds(levelFinishTimer);
    }
    LevelComplete();
  }

  /// <summary>
  /// Records completion, score, stars and statistics and grants the reward, only for campaign play;
  /// other kinds only play the sound and show the win popup.
  /// </summary>
  public void LevelComplete()
  {
    gameFinished = true;
    if (The.gameKind == GameKind.Campaign)
    {
      bool justCompleted = false;
      if (The.progress != null)
      {
        if (!ProgressLogic.IsLevelCompleted(The.level))
        {
          justCompleted = true;
          The.level.firstCompletion = true;
        }
        else
        {
          The.level.firstCompletion = false;
        }
        ProgressLogic.SetLevelCompleted(The.level.levelParameters.campaign, The.level.levelParameters.index,
          score);

        var stars = ProgressLogic.GetStars(The.level);
        LevelStat.CollectLevelStat(The.level, score, stars, string.Empty, true,
          !justCompleted, UsedBoostersCount(), startingRubies,
          Wealth.Get(WealthType.RUBIES) - startingRubies, Wealth.Get(WealthType.RUBIES),
          completedInMoves, completedInTime);
      }
      GlobalLogic.ApplyReward(The.level, justCompleted);

    }
    
    // Sound
    SoundUtils.PlaySound(SoundFxManager.instance.Win, 1f);

    LevelCompleteFinish();
  }

  /// <summary>
  /// Shows the win popup and raises OnFinishLevel.
  /// </summary>
  protected virtual void LevelCompleteFinish()
  {
#pragma warning disable 0618
    WinLevelPopup.ShowPopup(null);
#pragma warning restore 0618
    if (OnFinishLevel != null)
    {
      OnFinishLevel(The.level.levelParameters.campaign, The.level.levelParameters.index);
    }
  }

  /// <summary>
  /// Detonates specials left on the board one at a time, waiting for the board to settle after
  /// each, for at most 1000 rounds. After 5 seconds it speeds up time and adds colours so the
  /// chains end sooner. Skipped for levels with a ShowTargetItems target.
  /// </summary>
  IEnumerator WaitForCrash()
  {
    if (winTargets.Any(x => x.winCondition == WinCondition.ShowTargetItems))
    {
      yield break;
    }
    float startTime = Time.time;
    int originalColors = The.level.numberOfColours;
    for (int i = 0; i < 1000; i++)
    {
      bool any = false;
      foreach (Cell c in The.gameLogic.visibleCells)
      {
        CandyObject candy = c.candy;
        if (candy != null)
        {
          if (candy.CanExplode() && candy.Cell.CanExplode())
          {
            candy.BurnCoroutine(true, lineBurn: false, comboId: The.gameLogic.GenerateComboId());
            any = true;
            break;
          }
        }
      }
      do
      {
        float time = (Time.time - startTime - 5);
        if (time > 0)
        {
          // Example: 100 seconds past the 5-second mark, mul = 1.015^100 ≈ 4.43, so time runs
          // about 4.4 times faster and colours rise by 4 / 4 = 1, capped at 6.
          float mul = Mathf.Clamp(Mathf.Pow(1.015f, time), 0f, 100f);
          Utils.SetTimeScale(GlobalSetup.GetTimeScale() * mul);
          SetNumberOfColours(Mathf.Min(originalColors + (int) mul / 4, 6));
        }
        yield return null;
      }
      while (!IsReady());
      if (!any)
      {
        break;
      }
    }
    Utils.SetTimeScale(GlobalSetup.GetTimeScale());
    SetNumberOfColours(originalColors);
    CheckPossibleMoves();
  }

  /// <summary>
  /// Changing the colour count drops the cached allowedColors so GetRandomColor rebuilds it.
  /// </summary>
  void SetNumberOfColours(int count)
  {
    if (The.level.numberOfColours != count)
    {
      The.level.numberOfColours = count;
      allowedColors = null;
    }
  }

  float[] lastLineEffectAtRow, lastLineEffectAtColumn;

  /// <summary>
  /// Throttles line effects per row (horizontal) or column (vertical) to one per half second. The
  /// time is stamped even when refused, so a steady stream keeps being refused. Example: an effect
  /// at 10.0 s, a request at 10.3 s is refused and stamped, one at 10.9 s is allowed.
  /// </summary>
  public bool IsLineEffectAllowed(int column, int row, LineCandyOrientation orientation)
  {
    bool result;
    if (orientation == LineCandyOrientation.Horizontal)
    {
      result = lastLineEffectAtRow[row] == 0f || Time.time > lastLineEffectAtRow[row] + 0.5f;
      lastLineEffectAtRow[row] = Time.time;
    }
    else
    {
      result = lastLineEffectAtColumn[column] == 0f || Time.time > lastLineEffectAtColumn[column] + 0.5f;
      lastLineEffectAtColumn[column] = Time.time;
    }
    return result;
  }

  /// <summary>
  /// Starts the loss check when moves or time have run out.
  /// </summary>
  void CheckLose()
  {
    if (!gameStarted || gameEnded || CheatsAi)
    {
      return;
    }

    if (IsGameEnded())
    {
      StartCoroutine(CheckLoseCoroutine());
    }
  }

  /// <summary>
  /// Once moves or time run out, waits for falling to stop and the lose timer to expire, then
  /// either lets a win stand or offers extra moves or time before losing. If the limit is lifted
  /// meanwhile, the loop ends and input is released.
  /// </summary>
  IEnumerator CheckLoseCoroutine()
  {
    if (checkLoseStarted)
    {
      yield break;
    }
    checkLoseStarted = true;
    Debug.Log("CheckLoseCoroutine");
    BlockInput();
    while (IsGameEnded())
    {
      if (CanPossiblyFallDown())
      {
        yield return null;
      }
      else
      {
        // checkLoseTimer is restarted by BlockInput and UnblockInput, so the verdict waits until
        // input has been stable for a second.
        if (checkLoseTimer.IsEnded())
        {
          if (IsWin())
          {
            UnblockInput();
            yield break;
          }
          if (IsGameEndedByMoveLimit())
          {
            Debug.Log("IsGameEndedByMoveLimit");
            UnblockInput();
            // The limit is checked again at each step, since a win or a bought booster can change
            // it between callbacks.
            PreLose(() =>
            {
              if (IsGameEndedByMoveLimit())
              {
                MayLose(SpellKind.AddMoves, () =>
                {
                  if (IsGameEndedByMoveLimit())
                  {
                    Lose(LostCondition.MovesOut);
                  }
                  else
                  {
                    checkLoseStarted = false;
                  }
                }, () => { checkLoseStarted = false; });
              }
              else
              {
                checkLoseStarted = false;
              }
            });
            yield break;
          }
          if (IsGameEndedByTimeLimit())
          {
            UnblockInput();
            Debug.Log("IsGameEndedByTimeLimit");
            PreLose(() =>
            {
              if (IsGameEndedByTimeLimit())
              {
                MayLose(SpellKind.AddTime, () =>
                {
                  if (IsGameEndedByTimeLimit())
                  {
                    Lose(LostCondition.TimeOut);
                  }
                  else
                  {
                    checkLoseStarted = false;
                  }
                }, () => { checkLoseStarted = false; });
              }
              else
              {
                checkLoseStarted = false;
              }
            });

            yield break;
          }
        }
        yield return new WaitForSeconds(1f);
      }
    }

    UnblockInput();

    checkLoseStarted = false;
    Debug.Log("CheckLoseCoroutine fiish");
  }

  /// <summary>
  /// Runs the action as a coroutine, after a win check.
  /// </summary>
  void PreLose(Action onIfNotWin)
  {
    StartCoroutine(PreLoseCoroutine(onIfNotWin));
  }

  /// <summary>
  /// Checks the whole board, not just the visible rows.
  /// </summary>
  bool CanPossiblyFallDown()
  {
    foreach (Cell c in cells)
    {
      if (c.candy != null && c.candy.CanPossiblyFallDown())
      {
        return true;
      }
    }
    return false;
  }



  /// <summary>
  /// Holds a Lock while the player decides. If the booster can be cast now, SpellPopup offers it
  /// and the outcome depends on whether the game is still over afterwards; otherwise BuySpellPopup
  /// offers to buy it and casts it on success. Both paths release the lock first.
  /// </summary>
  void MayLose(SpellKind spell, Action onNotBuyBooster, Action onBuyBooster)
  {
    Lock();
    Action onBuySpell = () =>
    {
      Unlock();
      if (CanCastNow(spell))
      {
        The.gameLogic.CastBooster(spell);
        onBuyBooster();
      }
      else
      {
        onNotBuyBooster();
      }
    };
    Action onFinishSpell = () =>
    {
      Debug.LogError("onFinishUse Unlock on MayLose");
      Unlock();
      if (IsGameEnded())
      {
        onNotBuyBooster();
      }
      else
      {
        onBuyBooster();
      }
    };
    if (CanCastNow(spell))
    {
      SpellPopup.ShowPopup(spell, onFinishUse: onFinishSpell);
    }
    else
    {
      Debug.Log("BuySpellPopup.ShowPopup");
      BuySpellPopup.ShowPopup(spell, false, onBuySpell);
    }
  }


  bool IsGameEnded()
  {
    return IsGameEndedByMoveLimit() || IsGameEndedByTimeLimit();
  }

  void CheckLoseTimeLimit()
  {
    if (!gameStarted || gameEnded || CheatsAi)
    {
      return;
    }

    if (IsGameEndedByTimeLimit())
    {
      StartCoroutine(CheckLoseCoroutine());
    }
  }

  /// <summary>
  /// Only for move-limited levels; reached once moves meet or pass MoveLimit.
  /// </summary>
  bool IsGameEndedByMoveLimit()
  {
    if (!The.level.IsMoveLimit)
    {
      return false;
    }
    return moves >= MoveLimit;
  }

  bool IsGameEndedByTimeLimit()
  {
    if (!The.level.IsTimeLimit)
    {
      return false;
    }
    return (float)passedTime >= (float)TimeLimit;
  }

  /// <summary>
  /// A second call after the game ended only shows the lost-life popup again, and only when no
  /// popup is open.
  /// </summary>
  public override void Lose(LostCondition lostCondition, Action closeButtonAction = null)
  {
    if (gameEnded) {
      Debug.Log("Game already Ended!");
      if (!IngamePopupGeneral.PopupsShown()) {
        LiveLostPopup.ShowPopup(lostCondition, closeButtonAction);
      }
      return;
    }

    gameEnded = true;
    gameFinished = true;

    base.Lose(lostCondition, closeButtonAction);
    // Sound
    SoundUtils.PlaySound(SoundFxManager.instance.GameFailed, 1f);

    LiveLostPopup.ShowPopup(lostCondition, closeButtonAction);
  }

  /// <summary>
  /// A ready water flow overrides the processing count.
  /// </summary>
  public bool IsProcessing()
  {
    return processing > 0 && (waterFlow == null || !waterFlow.isReady);
  }

  public void IncProcessing()
  {
    processing++;
    if (LockLog)
    {
      Debug.Log("IncProcessing " + processing);
    }
  }

  /// <summary>
  /// When processing stops, a new possible-move check is scheduled.
  /// </summary>
  public void DecProcessing()
  {
    processing--;
    if (LockLog)
    {
      Debug.Log("DecProcessing " + processing);
    }
    if (!IsProcessing())
    {
      ScheduleCheckPossibleMoves();
    }
  }

  /// <summary>
  /// True when every visible candy is unlocked and ready and none can fall straight down; empty
  /// cells do not matter.
  /// </summary>
  public bool IsReady()
  {
    foreach (Cell c in visibleCells)
    {
      CandyObject candy = c.candy;
      if (candy != null)
      {
        if (!candy.IsUnlockedAndReadyInProgress() || candy.CanFallDown())
        {
          return false;
        }
      }
    }
    return true;
  }


  /// <summary>
  /// Checks the whole column, and also requires that no Lock is held; off-board columns give false.
  /// </summary>
  public bool IsReadyColumn(int column)
  {
    if (column < 0 || column >= The.level.numberOfColumns || !IsUnlocked())
    {
      return false;
    }
    for (int row = 0; row < The.level.numberOfRows; row++)
    {
      if (cells[row, column].candy != null && !cells[row, column].candy.Ready)
      {
        return false;
      }
    }
    return true;
  }

  void CheckBurn()
  {
    foreach (Cell c in visibleCells)
    {
      if (c.candy != null)
      {
        c.candy.CheckBurn(false);
      }
    }
  }

  /// <summary>
  /// Three passes from the bottom row upward: candies in teleport cells fall first, then empty
  /// generators get new candies, then straight falls and finally diagonal falls for candies that
  /// cannot fall straight. A teleport candy still busy blocks refilling for this frame.
  /// </summary>
  void Fall()
  {
    bool blocked = false;
    for (int row = The.level.numberOfRows - 1; row >= 0; row--)
    {
      for (int column = 0; column < The.level.numberOfColumns; column++)
      {
        Cell c = cells[row, column];
        if (c.TeleportEnabled() && c.candy != null && c.candy.CanFallDown())
        {
          if (!c.candy.IsUnlockedAndReadyInProgress())
          {
            blocked = true;
            continue;
          }
          c.candy.CheckFallDown();
        }
      }
    }
    if (!blocked)
    {
      List<Cell> needToAdd = new List<Cell>();
      for (int column = 0; column < The.level.numberOfColumns; column++)
      {
        for (int row = 0; row < The.level.numberOfRows; row++)
        {
          Cell c = cells[row, column];
          if (c.IsGenerator && c.candy == null)
          {
            if (c.CanMove())
            {
              needToAdd.Add(c);
            }
          }
        }
      }

      if (needToAdd.Count > 0)
      {
        // When no move exists, new candies try to take colours that create one.
        bool tryGenerateBestCandy = NoMovesFound();

        foreach (Cell c in needToAdd)
        {
          AddNewCandy(c, tryGenerateBestCandy);
        }
        SoundFxManager.instance.PlaySpawn();
      }
    }
    for (int row = The.level.numberOfRows - 1; row >= 0; row--)
    {
      for (int column = 0; column < The.level.numberOfColumns; column++)
      {
        Cell c = cells[row, column];
        if (c.candy != null && c.candy.CanFallDown() && c.candy.IsUnlockedAndReadyInProgress())
        {
          c.candy.CheckFallDown();
        }
      }
    }


    for (int row = The.level.numberOfRows - 1; row >= 0; row--)
    {
      for (int column = 0; column < The.level.numberOfColumns; column++)
      {
        Cell c = cells[row, column];
        if (c.candy != null && c.candy.CanFallDiagonal() && !c.candy.CanFallDown() &&
            c.candy.IsUnlockedAndReadyInProgress())
        {
          c.candy.CheckFallDiagonal();
        }
      }
    }
  }

  /// <summary>
  /// Spawns a candy into a generator cell. While the game runs, each generated candy increments a
  /// counter and an item generator with stock left fires when the counter is a multiple of its
  /// interval (0 counts as 1), so interval 3 fires on the 3rd, 6th and 9th candy; only the first
  /// matching generator is used. Otherwise a normal candy is created, entering one cell against the
  /// cell's gravity unless a position is given.
  /// </summary>
  public void AddNewCandy(Cell cell, bool tryGenerateBestCandy, Vector3? targetPosition = null)
  {
    int columnMove, rowMove;
    cell.cellConfig.gravity.GetOffset(out columnMove, out rowMove);

    if (!gameEnded)
    {
      generated++;
      foreach (ItemGeneratorConfig ig in The.level.ItemGenerator)
      {
        int interval = Mathf.Max(1, ig.Interval);
        if (ig.Count > 0 && generated % interval == 0)
        {
          cell.FillCandy(-columnMove, -rowMove, ig.ItemKind, ig.ColorKind);
          ig.Count--;
          return;
        }
      }
    }
    if (!The.level.doNotGenerateNormalCandies)
    {
      ColorKind color = ColorKind.None;
      Cell possibleColorCell = cell.GetPossibleTargetCellForCandy();
      // After the game ends, colours avoid the best combo; otherwise a requested best colour is
      // used, with a random colour when neither gives one.
      if (gameEnded)
      {
        color = possibleColorCell.GetColorWithoutBestCombo();
      }
      else if (tryGenerateBestCandy)
      {
        color = possibleColorCell.GetColorForBestMatch();
      }
      if (color == ColorKind.None)
      {
        color = GetRandomColor();
      }
      cell.AddNormalCandy(color, targetPosition.HasValue ? targetPosition.Value : Cell.GetTargetPosition(cell.column - columnMove, cell.row - rowMove));
    }
  }

  /// <summary>
  /// Instantiates the prefab under CandiesHolder at the given local position, keeping the prefab's
  /// scale; returns null when there is nothing to instantiate.
  /// </summary>
  public GameObject AddChild(GameObject prefab, Vector3 localPosition)
  {
    if (prefab == null)
    {
      Debug.LogError("Adding child failed! Prefab is null!");
      return null;
    }

    GameObject child = Instantiate<GameObject>(prefab);
    if (child == null)
    {
      Debug.LogError("Adding child failed! Instantiate of " + prefab.name + " is null!");
      return null;
    }
    child.transform.parent = CandiesHolder;
    child.transform.localPosition = localPosition;
    child.transform.localScale = prefab.transform.localScale;
    return child;
  }

  bool NoMovesFound()
  {
    List<List<CandyObject>> hints = GetPossibleMoves(false);
    if (hints.Count > 0)
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// Cached colour values 1..numberOfColours minus exclusions; null means rebuild on next use.
  /// </summary>
  List<int> allowedColors = null;

  /// <summary>
  /// The exclusion list only matters on a call that rebuilds the cache, and it defaults to
  /// GamePrefabs.instance.excludedColors. If everything is excluded, Green0 is returned. Example: 5
  /// colours with colour 2 excluded gives the list 1, 3, 4, 5.
  /// </summary>
  public ColorKind GetRandomColor(ColorKind[] excludedColors = null)
  {
    if (allowedColors == null)
    {
      allowedColors = Enumerable.Range(1, The.level.numberOfColours).ToList();

      if (excludedColors == null)
      {
        excludedColors = GamePrefabs.instance.excludedColors;
      }
      if (excludedColors != null && excludedColors.Length > 0)
      {
        for (int a = allowedColors.Count - 1; a >= 0; a--)
        {
          ColorKind ck = (ColorKind) allowedColors[a];

          int index = Array.IndexOf(excludedColors, ck);
          if (index != -1)
          {
            allowedColors.RemoveAt(a);
          }
        }
      }
    }

    if (allowedColors.Count == 0)
    {
      Debug.LogError("All colors exluded - throwing green one!");
      return ColorKind.Green0;
    }
    int clr = RandomRange(0, allowedColors.Count);
    return (ColorKind) allowedColors[clr];
  }

  /// <summary>
  /// Weighted pick from The.level.ChangelingWeights. Example: weights 2 and 3 give a total of 5; a
  /// draw of 3 passes the first (3 - 2 = 1) and lands on the second (1 - 3 &lt; 0). With no
  /// weights, a normal candy of a random colour 1..numberOfColours is returned.
  /// </summary>
  public CandyWeight GenerateNewChangelingObject()
  {
    if (totalChangelingWeight > 0)
    {
      int w = RandomRange(0, totalChangelingWeight);
      foreach (CandyWeight cw in The.level.ChangelingWeights)
      {
        w -= cw.weight;
        if (w < 0)
        {
          return cw;
        }
      }
    }
    return new CandyWeight()
    {
      candy = ItemKind.Normal,
      color = (ColorKind)RandomRange(1, The.level.numberOfColours + 1)
    };
  }

  /// <summary>
  /// Returns colour 1 or 2; the upper bound of RandomRange is exclusive.
  /// </summary>
  public ColorKind GetRandomHarvestColor()
  {
    return (ColorKind) RandomRange(1, 3);
  }

  /// <summary>
  /// Records the visible orthogonal neighbours of a killed candy; KillNeighbours hits them all at
  /// once later. The comboId argument is not used here.
  /// </summary>
  public void OnNeighbourKilled(int column, int row, int comboId)
  {
    foreach (XY n in Neighbours4)
    {
      Cell c = GetCell(column + n.x, row + n.y);
      if (c != null && c.IsVisible())
      {
        killedNeighbours.Add(c);
      }
    }
  }

  /// <summary>
  /// Cell sets consumed and cleared by KillNeighbours; a set keeps a cell hit by several kills from
  /// being hit twice.
  /// </summary>
  HashSet<Cell> killedNeighbours = new HashSet<Cell>();
  HashSet<Cell> burned = new HashSet<Cell>();
  HashSet<CandyObject> scheduledActivations = new HashSet<CandyObject>();
  /// <summary>
  /// Actions that OnUnlock runs one per settled frame before its other checks.
  /// </summary>
  Queue<Action> unlockActions = new Queue<Action>();

  /// <summary>
  /// Adds points without the multiplier. Streak points also pick the last score action whose
  /// threshold was passed, unless one is pending; thresholds passed together are skipped up to that
  /// last one. Example: thresholds 100, 200 and 300 with a streak of 250 schedule the 200 action
  /// and continue from 300.
  /// </summary>
  public void AddScoreNoMult(int scores, GameObject context, ColorKind colorKind, bool useInStreak = true)
  {
    if (useInStreak)
    {
      streakScoreAccumulator += scores;
      if (scheduledStreakScoreAction == null)
      {
        Action action = null;
        while (nextScoreAction < ScoresSetup.ScoreActions.Count &&
               ScoresSetup.ScoreActions[nextScoreAction].NeededScores < streakScoreAccumulator)
        {
          action = ScoresSetup.ScoreActions[nextScoreAction].action;
          nextScoreAction++;
        }
        scheduledStreakScoreAction = action;
      }
    }

    score = (pint)((int)score + scores);
    GameGui.instance.Sync();
    GuiBase.SpawnColoredText(context.transform.position, scores, (int)colorKind);
  }

  /// <summary>
  /// Applies the multiplier and raises it by one per frame. A second score in the same frame first
  /// undoes that frame's increase, so the whole frame uses one step. Example: first score of 60 at
  /// multiplier 1 adds 60 and sets it to 2; another score of 60 in that frame also adds 60, and the
  /// next frame's scores use 2.
  /// </summary>
  public void AddScore(int scores, GameObject context, ColorKind colorKind)
  {
    if (lastScoreMultIncreaseFrame == Time.frameCount)
    {
      ScoreMult--;
      ComboCount--;
      SyncCombo();
    }
    else
    {
      SoundFxManager.instance.PlayLineBurn(ComboCount);
    }
    AddScoreNoMult(scores * ScoreMult, context, colorKind);
    lastScoreMultIncreaseFrame = Time.frameCount;
    ScoreMult++;
    ComboCount++;
    ScheduleResetScoreMove();
    SyncCombo();

    ScoreMult = Mathf.Min(ScoreMult, MaxCombo);
  }

  /// <summary>
  /// True if the candy fits any count of any win target.
  /// </summary>
  public bool IsCandyInTarget(CandyObject candy)
  {
    foreach (var internalTarget in winTargets)
    {
      foreach (ItemCount internalTargetCandy in internalTarget.targetCandies)
      {
        if (candy.Fit(internalTargetCandy))
        {
          return true;
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Updates the goals for a destroyed candy: destroy targets count down, show targets count back
  /// up, the hint is dropped if the candy was in it, reachability is rechecked and the colour
  /// statistics updated. Raises OnDestroyResource.
  /// </summary>
  public void OnDestroyCandy(CandyObject candy)
  {
    if (hint.Contains(candy))
    {
      CancelHint();
      ResetHintTimer();
    }
    foreach (var internalTarget in winTargets)
    {
      if (internalTarget.winCondition == WinCondition.DestroyTargetItems ||
          internalTarget.winCondition == WinCondition.ShowTargetItems)
      {
        foreach (ItemCount i in internalTarget.targetCandies)
        {
          if (candy.Fit(i))
          {
            if (internalTarget.winCondition == WinCondition.DestroyTargetItems)
            {
              i.Decrease();
            }
            else
            {
              // For show targets, a destroyed candy is one fewer shown, undoing the decrease from
              // OnCreateCandy.
              i.Count++;
            }

            UpdateGoal();
          }
        }
      }
    }

    CheckTargetCandies();

    ColorCandy cc = candy as ColorCandy;
    if (cc != null)
    {
      var color = cc.GetColor();
      if (collectedColorStats.ContainsKey(color))
      {
        collectedColorStats[color]++;
      }
      else
      {
        collectedColorStats[color] = 1;
      }
    }
    if (OnDestroyResource != null)
    {
      OnDestroyResource(The.level.levelParameters.campaign, The.level.levelParameters.index);
    }
  }

  /// <summary>
  /// Counts down show targets that the new candy fits.
  /// </summary>
  public void OnCreateCandy(CandyObject candy)
  {
    foreach (var internalTarget in winTargets)
    {
      if (internalTarget.winCondition == WinCondition.ShowTargetItems)
      {
        foreach (ItemCount target in internalTarget.targetCandies)
        {
          if (candy.Fit(target))
          {
            target.Decrease();
            Debug.Log("Left " + target);
            UpdateGoal();
          }
        }
      }
    }
  }

  void UpdateGoal()
  {
    GameGui.instance.Sync();
  }


  internal Dictionary<ColorKind, int> collectedColorStats = new Dictionary<ColorKind, int>();

  /// <summary>
  /// Counts down collect targets that the candy fits and plays the harvest sound for each.
  /// </summary>
  public void OnHarvestCollected(CandyObject candy)
  {
    foreach (var internalTarget in winTargets)
    {
      if (internalTarget.winCondition == WinCondition.CollectTargetItems)
      {
        foreach (ItemCount target in internalTarget.targetCandies)
        {
          if (candy.Fit(target))
          {
            target.Decrease();
            Debug.Log("Left " + target);
            UpdateGoal();
            SoundUtils.PlaySound(SoundFxManager.instance.HarvestCollected, 1f);
          }
        }
      }
    }
  }

  /// <summary>
  /// Halves the speed of the game timers for the rest of the level.
  /// </summary>
  public void BoosterTimeFreeze()
  {
    timerScale = 0.5f;
    OnBoosterUsed(SpellKind.TimeFreeze);
  }

  public void BoosterShuffle()
  {
    Shuffle(ShuffleReason.Booster);
  }

  public void AddTime(int seconds)
  {
    TimeLimit = (pfloat)((float)TimeLimit + seconds);
    Debug.Log("Now time: " + TimeLimit);
    GameGui.instance.Sync();
  }

  public void BoosterAddTime(int seconds)
  {
    AddTime(seconds);
    OnBoosterUsed(SpellKind.AddTime);
  }

  public void AddMoves(int movesToAdd)
  {
    MoveLimit = (pint)((int)MoveLimit + movesToAdd);
    Debug.Log("Now moves: " + MoveLimit);
    GameGui.instance.Sync();
  }

  public void BoosterAddMoves(int movesToAdd)
  {
    AddMoves(movesToAdd);
    OnBoosterUsed(SpellKind.AddMoves);
  }

  /// <summary>
  /// The Lock taken here is released by the coroutine once popups close.
  /// </summary>
  public void BoosterMegaCandy()
  {
    Lock();
    StartCoroutine(BoosterMegaCandyCoroutine());
  }

  public void BoosterJoker(int count)
  {
    Lock();
    StartCoroutine(BoosterJokerCoroutine(count));
  }

  /// <summary>
  /// The effect comes on the next board touch, handled by CustomTouch.
  /// </summary>
  public void BoosterKillerCandy()
  {
    killerActivated = true;
    ChangeKillerBoosterButtonActiveState(true);
  }

  public void ChangeKillerBoosterButtonActiveState(bool isActive)
  {
    NGUITools.SetActive(GameGui.instance.KillerHelper, isActive);
    BoosterPanel.SetBoosterActiveState(SpellKind.Killer, isActive);
  }

  public void BoosterBestHint()
  {
    CheckPossibleMoves(true);
    OnBoosterUsed(SpellKind.BestHint);
  }

  /// <summary>
  /// Waits for popups and 0.1 s, releases the booster's Lock, then turns a random visible normal
  /// candy into a mega candy, after the placement animation when enabled; logs an error when no
  /// normal candy is visible.
  /// </summary>
  IEnumerator BoosterMegaCandyCoroutine()
  {
    while (IngamePopupGeneral.PopupsShown())
    {
      yield return null;
    }
    yield return new WaitForSeconds(0.1f);
    Unlock();
    List<BaseColorCandy> possibleCandies = new List<BaseColorCandy>();
    foreach (Cell c in The.gameLogic.visibleCells)
    {
      NormalCandy n = c.candy as NormalCandy;
      if (n != null)
      {
        possibleCandies.Add(n);
      }
    }
    if (possibleCandies.Count > 0)
    {
      BaseColorCandy victim = possibleCandies[RandomRange(0, possibleCandies.Count)];
      Debug.Log(victim);
      Cell cell = victim.Cell;

      if (useBoosterAnimations)
      {
        BlockInput();
        BoosterButton b = BoosterPanel.GetBoosterButton(SpellKind.Mega);
        b.animating = new List<bool>();
        b.animating.Add(true);
        List<Cell> possibleCells = new List<Cell>();
        possibleCells.Add(cell);
        AnimateBoosterPlacement(b, possibleCells);
        while (b.animating[0])
        {
          CancelHint();
          yield return null;
        }
        UnblockInput();
      }
      victim.Kill(true, null, true);

      cell.AddMegaCandy();
      OnBoosterUsed(SpellKind.Mega);
    }
    else
    {
      Debug.LogError("No space for Mega candy");
    }
  }

  /// <summary>
  /// Turns up to count random visible normal candies into jokerItem, each picked once. Without
  /// animations each is replaced and locked at once; with them each victim is locked and replaced
  /// by PlaceJokerAsync when its placer arrives, and the coroutine waits for all. Input is blocked
  /// throughout, and the Lock from BoosterJoker is released at the end.
  /// </summary>
  IEnumerator BoosterJokerCoroutine(int count)
  {
    while (IngamePopupGeneral.PopupsShown())
    {
      yield return null;
    }
    yield return new WaitForSeconds(0.5f);
    BlockInput();
    List<CandyObject> newCandies = new List<CandyObject>();
    List<BaseColorCandy> possibleCandies = new List<BaseColorCandy>();
    foreach (Cell c in The.gameLogic.visibleCells)
    {
      NormalCandy n = c.candy as NormalCandy;
      if (n != null)
      {
        possibleCandies.Add(n);
      }
    }

    for (int i = 0; i < count; i++)
    {
      if (!useBoosterAnimations)
      {
        if (possibleCandies.Count > 0)
        {
          int index = RandomRange(0, possibleCandies.Count);
          BaseColorCandy victim = possibleCandies[index];
          possibleCandies.RemoveAt(index);
          Cell cell = victim.Cell;
          cell.ActivateJoker();
          cell.FillCandy(startItem: jokerItem, startColor: ColorKind.None);
          cell.candy.Lock();
          newCandies.Add(cell.candy);
        }
        else
        {
          Debug.LogError("No space for Santa candy");
        }
        yield return new WaitForSeconds(0.1f);
      }
    }
    // Each victim gets its own animating flag at the same index as its PlaceJokerAsync call.
    if (useBoosterAnimations)
    {
      BoosterButton b = BoosterPanel.GetBoosterButton(SpellKind.Joker);
      b.animating = new List<bool>();
      List<BaseColorCandy> victims = new List<BaseColorCandy>();
      for (int i = 0; i < count; i++)
      {
        if (possibleCandies.Count > 0)
        {
          int index = RandomRange(0, possibleCandies.Count);
          BaseColorCandy victim = possibleCandies[index];
          possibleCandies.RemoveAt(index);
          victims.Add(victim);
          victim.Cell.candy.Lock();
          newCandies.Add(victim);
        }
      }
      List<Cell> possibleCells = new List<Cell>();
      for (int i = 0; i < victims.Count; i++)
      {
        b.animating.Add(true);
        possibleCells.Add(victims[i].Cell);
        StartCoroutine(PlaceJokerAsync(victims[i], i, b));
      }
      AnimateBoosterPlacement(b, possibleCells);
      bool finished = false;
      while (!finished)
      {
        bool done = true;
        for (int i = 0; i < b.animating.Count; i++)
        {
          if (b.animating[i])
          {
            done = false;
          }
        }
        finished = done;
        if (!finished)
        {
          yield return null;
        }
      }
    }
    foreach (CandyObject c in newCandies)
    {
      c.Unlock();
    }
    Unlock();
    CheckBurn();
    UnblockInput();
    OnBoosterUsed(SpellKind.Joker);
  }

  /// <summary>
  /// Waits for this victim's placement flag to clear, then replaces the candy.
  /// </summary>
  IEnumerator PlaceJokerAsync(BaseColorCandy victim, int index, BoosterButton b)
  {
    while (b.animating[index])
    {
      yield return null;
    }
    Cell cell = victim.Cell;
    victim.KillSilent();
    cell.FillCandy(startItem: jokerItem, startColor: ColorKind.None);
  }

  /// <summary>
  /// With the killer booster armed and a removable target, starts the removal and returns true. Any
  /// other touch disarms the booster and, during a booster tutorial, re-enables the buttons and
  /// restarts the tutorial. Either way the booster is disarmed after one touch.
  /// </summary>
  public bool CustomTouch(Cell cell)
  {
    bool result = false;
    if (killerActivated && cell.CanProtectorOrCandyBeRemovedByKillerBooster())
    {
      StartCoroutine(KillerAnimation(cell));
      result = true;
    }
    else
    {
      ChangeKillerBoosterButtonActiveState(false);
      if (IsBoosterTutorialActive())
      {
        BoosterPanel.EnableAllButtons();
        StartTutorial(false);
      }
    }
    killerActivated = false;
    return result;
  }
  
  /// <summary>
  /// Applies the killer booster to the cell, after the placement animation when enabled; the
  /// animated path blocks input until then.
  /// </summary>
  IEnumerator KillerAnimation(Cell cell)
  {
    if (!useBoosterAnimations)
    {
      cell.ActivateKiller();
      UpdateGoal();
      OnBoosterUsed(SpellKind.Killer);
      yield return null;
    }
    else
    {
      BlockInput();
      BoosterButton b = BoosterPanel.GetBoosterButton(SpellKind.Killer);
      b.animating = new List<bool>();
      b.animating.Add(true);
      List<Cell> possibleCells = new List<Cell>();
      possibleCells.Add(cell);
      AnimateBoosterPlacement(b, possibleCells);
      while (b.animating[0])
      {
        CancelHint();
        yield return null;
      }
      cell.ActivateKiller();
      UpdateGoal();
      OnBoosterUsed(SpellKind.Killer);
      UnblockInput();      
    }
  }
  

  /// <summary>
  /// Hides the button icon and flies one placer to each listed cell; a null list just waits 2
  /// seconds before showing the icon again.
  /// </summary>
  public void AnimateBoosterPlacement(BoosterButton b, List<Cell> cell)
  {
    b.animatedHideShowObject.SetActive(true);
    TweenAlpha.Begin(b.icon.gameObject, 0.5f, 0f);
    StartCoroutine(AnimatePlacement(b, cell));
  }

  IEnumerator AnimatePlacement(BoosterButton b, List<Cell> cell)
  {
    yield return new WaitForSeconds(0.5f);
    if (cell != null)
    {
      List<AnimatedBoosterPlacer> placers = new List<AnimatedBoosterPlacer>();
      for (int i = 0; i < cell.Count; i++)
      {
        GameObject spawned = Instantiate(b.animatedBoosterPlacer);
        spawned.transform.parent = The.gameLogic.CandiesHolder;
        spawned.transform.localScale = new Vector3(1f, 1f, 1f);
        spawned.SetActive(true);
        AnimatedBoosterPlacer abPlacer = spawned.GetComponent<AnimatedBoosterPlacer>();
        placers.Add(abPlacer);
        abPlacer.onTheMove = true;
        int levelMaxWidth = The.level.numberOfColumns;
        // Placers for cells in the right half of the board move left. Example: with 8 columns,
        // columns 4 to 7 move left.
        bool moveLeft = !(cell[i].column < levelMaxWidth * 0.5f);
        StartCoroutine(abPlacer.GoToAdventure(i, b, moveLeft, cell[i].localPosition, levelMaxWidth));
      }
      bool placersMoving = true;
      while (placersMoving)
      {
        bool moving = false;
        for (int i = 0; i < placers.Count; i++)
        {
          if (placers[i].onTheMove)
          {
            moving = true;
          }
        }
        placersMoving = moving;
        if (placersMoving)
        {
          yield return null;
        }
      }
    }
    else
    {
      yield return new WaitForSeconds(2f);
    }
    b.animatedHideShowObject.SetActive(false);
    TweenAlpha.Begin(b.icon.gameObject, 0.5f, 1f);
  }

  /// <summary>
  /// Nesting count of Lock/Unlock; IsUnlocked requires zero.
  /// </summary>
  private int locked = 0;
  private bool initialReset = false;

  public void Lock()
  {
    locked++;
  }

  public void Unlock()
  {
    locked--;
  }

  public bool IsUnlocked()
  {
    return locked == 0;
  }

  int inputIsBlocked = 0;

  /// <summary>
  /// Each block also restarts the one-second lose timer, which delays a loss verdict.
  /// </summary>
  public void BlockInput()
  {
    inputIsBlocked++;
    ResetLoseTimer();
  }

  public void ResetLoseTimer()
  {
    checkLoseTimer = new Timer(1f);
  }

  /// <summary>
  /// The lose timer restarts only while other blocks remain.
  /// </summary>
  public void UnblockInput()
  {
    inputIsBlocked--;
    if (inputIsBlocked > 0)
    {
      ResetLoseTimer();
    }
  }

  /// <summary>
  /// Input also counts as locked while the visible board has not settled.
  /// </summary>
  public bool IsInputLocked()
  {
    return inputIsBlocked > 0 || !IsReady();
  }

  int lockedFall = 0;

  public void LockFall()
  {
    lockedFall++;
  }

  public void UnlockFall()
  {
    lockedFall--;
  }

  bool IsFallLocked()
  {
    return lockedFall > 0;
  }

  /// <summary>
  /// Counts registered chocolate instances, not cells.
  /// </summary>
  internal int TotalNoOfChocolate
  {
    get
    {
      return Chocolate.Instances.Count;
    }
  }

  internal int TotalNoOfJellies
  {
    get
    {
      return totalNoOfJellies;
    }
    set
    {
      totalNoOfJellies = (pint)value;
    }
  }

  internal int TotalNoOfCreme
  {
    get
    {
      return totalNoOfCreme;
    }
    set
    {
      totalNoOfCreme = (pint)value;
    }
  }

  internal int TotalNoOfMovingJellies
  {
    get
    {
      return totalNoOfMovingJellies;
    }
    set
    {
      totalNoOfMovingJellies = (pint)value;
    }
  }

  internal int TotalNoOfCakes
  {
    get
    {
      return totalNoOfCakes;
    }
    set
    {
      totalNoOfCakes = (pint)value;
    }
  }

  /// <summary>
  /// The changeling count last seen by Update, not the live set.
  /// </summary>
  internal int TotalNoOfChangelings
  {
    get
    {
      return lastNumberOfChangeling;
    }
  }

  /// <summary>
  /// Checks the jelly counter against the cells with jelly content and logs both numbers on a
  /// mismatch.
  /// </summary>
  public void CheckJelly()
  {
    int jellyCount = 0;
    foreach (Cell c in cells)
    {
      if (c.content is AbstractJelly)
      {
        jellyCount++;
      }
    }
    if (jellyCount != TotalNoOfJellies)
    {
      Debug.LogError(jellyCount + " " + TotalNoOfJellies);
    }
  }

  [Outdated("Now we must use PopupManager and MusicManager in GuiSettings Prefab")]
  public List<PrefabConfig> prefabConfig;

  /// <summary>
  /// Sprite names for cell kinds: Normal uses "Block", the jelly kinds their own names; anything
  /// else logs and returns an empty string.
  /// </summary>
  public static string GetSpriteCell(CellKind startItem, ColorKind startColor = ColorKind.None)
  {
    switch (startItem)
    {
      case CellKind.Normal:
        return "Block";
      case CellKind.Jelly1:
      case CellKind.Jelly2:
      case CellKind.MovingJelly:
      case CellKind.Jelly3:
      case CellKind.Jelly4:
        return startItem.ToString();
      default:
        Debug.LogError("Unknown start item:" + startItem);
        return string.Empty;
    }
  }

  /// <summary>
  /// Sprite names for item kinds, often the kind name followed by the colour name. Example: Normal
  /// with Green0 gives "NormalGreen0", LineCandy with Green0 gives "LineHorizontalGreen0", and
  /// BombDefused uses the Bomb sprite.
  /// </summary>
  public static string GetSprite(ItemKind startItem, ColorKind startColor = ColorKind.None)
  {
    switch (startItem)
    {
      case ItemKind.BonusTurn:
        return "BonusMove" + startColor;
      case ItemKind.BonusTime:
      case ItemKind.BonusBooster:
        return startItem + startColor.ToString();
      case ItemKind.Bomb:
      case ItemKind.BombDefused:
        return ItemKind.Bomb + startColor.ToString();
      case ItemKind.NormalWithChangeling: // the same sprite with change
        return ItemKind.AnyChangeling.ToString();
      case ItemKind.AnyChangeling:
        return startItem.ToString();
      case ItemKind.None:
        return string.Empty;
      case ItemKind.Normal:
        return startItem + startColor.ToString();
      case ItemKind.Mega:
        return startItem.ToString();
      case ItemKind.Dummy:
      case ItemKind.Creme1:
      case ItemKind.Creme2:
      case ItemKind.Creme3:
      case ItemKind.Creme4:
      case ItemKind.ChocolateGenerator:
      case ItemKind.WaterSource:
      case ItemKind.HarvestWater:
      case ItemKind.FlowerDry:
      case ItemKind.FlowerFlooded:
      case ItemKind.Tornado:
        return startItem.ToString();
      case ItemKind.Fantik:
        return startItem + startColor.ToString();
      case ItemKind.Joker:
        return startItem.ToString();
      case ItemKind.Harvest:
        return startItem + startColor.ToString();
      case ItemKind.LineCandy:
        return ItemKind.LineHorizontal + startColor.ToString();
      case ItemKind.LineHorizontal:
        return startItem + startColor.ToString();
      case ItemKind.LineVertical:
        return startItem + startColor.ToString();
      case ItemKind.Cake:
        return "CakeCandy";
      case ItemKind.Score:
        return "Score";
      case ItemKind.Jelly:
        return CellKind.Jelly3.ToString(); // Jelly1 is white jelly, with is not suitable
      case ItemKind.Chocolate:
        return "Chocolate";
      case ItemKind.MovingJelly:
        return CellKind.MovingJelly.ToString();
      default:
        Debug.LogError("Unknown GetSprite for:" + startItem);
        return string.Empty;
    }
  }

  /// <summary>
  /// Does nothing when no booster of the kind is left. Boosters that apply at once reach
  /// OnBoosterUsed inside the call; Joker, Mega and Killer finish later.
  /// </summary>
  public override void CastBooster(SpellKind spellKind)
  {
    if (GlobalLogic.GetBoosterCount(spellKind) == 0)
    {
      return;
    }

    castingBooster = true;
    switch (spellKind)
    {
      case SpellKind.TimeFreeze:
        BoosterTimeFreeze();
        break;
      case SpellKind.AddMoves:
        BoosterAddMoves(10);
        break;
      case SpellKind.AddTime:
        BoosterAddTime(30);
        break;
      case SpellKind.Shuffle:
        BoosterShuffle();
        break;
      case SpellKind.Joker:
        BoosterJoker(jokerCount);
        break;
      case SpellKind.Mega:
        BoosterMegaCandy();
        break;
      case SpellKind.Killer:
        BoosterKillerCandy();
        break;
      case SpellKind.BestHint:
        BoosterBestHint();
        break;
      default:
        Debug.LogError("Unknown booster " + spellKind);
        break;
    }
    CheckBoosterTutorialAfterCast(spellKind);
  }

  /// <summary>
  /// If the booster is still casting during a booster tutorial, the other buttons are disabled and
  /// the finger points at the next step.
  /// </summary>
  void CheckBoosterTutorialAfterCast(SpellKind spellKind)
  {
    BoosterPanel.ClearHighlightForAllButtons();
    if (IsBoosterTutorialActive() && castingBooster)
    {
      BoosterPanel.DisableAllButtons();
      tutorial.ShowFingerForBooster(spellKind);
    }
  }

  public void OnBoosterUsedPublic(SpellKind spellKind)
  {
    OnBoosterUsed(spellKind);
  }

  /// <summary>
  /// Consumes one booster, lets the base class record the use, clears the casting state and killer
  /// highlight, advances the tutorial and rechecks goals and moves.
  /// </summary>
  protected override void OnBoosterUsed(SpellKind spellKind)
  {
    bool used;

    GlobalLogic.ConsumeBoosterCount(spellKind, 1, out used);

    base.OnBoosterUsed(spellKind, used);

    castingBooster = false;
    NGUITools.SetActive(GameGui.instance.KillerHelper, false);
    BoosterPanel.SetBoosterActiveState(spellKind, false);
    tutorial.CheckNextOnBoosterCast(spellKind);
    UpdateGoal();
    CheckPossibleMoves();
  }

  public Vector3 GetGlobalPositionFromLocal(Vector3 position)
  {
    return CandiesHolder.TransformPoint(position);
  }

  /// <summary>
  /// Popups may pause only during play and not while a loss check is running.
  /// </summary>
  public override bool CanPopupsPauseGame()
  {
    return gameStarted && !gameEnded && !checkLoseStarted;
  }

  public override void PauseThis()
  {
    GameGui.Pause();
  }

  public override void UnpauseThis()
  {
    GameGui.Unpause();
  }

  /// <summary>
  /// Hits each recorded neighbour cell once with a fresh combo id, skipping cells in burned, then
  /// clears all three sets.
  /// </summary>
  public void KillNeighbours()
  {
    int comboId = GenerateComboId();
    List<Cell> kn = new List<Cell>(killedNeighbours);
    foreach (Cell c in kn)
    {
      if (!burned.Contains(c))
      {
        c.OnNeighbourKilled(comboId);
      }
    }
    killedNeighbours.Clear();
    burned.Clear();
    scheduledActivations.Clear();
  }

  /// <summary>
  /// Ends the game early when a collect or destroy target can no longer be reached. Mega and
  /// chocolate targets are skipped, as are coloured normal or line targets whose colour is still
  /// generated; otherwise generator stock plus fitting candies on the board must cover the count.
  /// </summary>
  void CheckTargetCandies()
  {
    foreach (var internalTarget in winTargets)
    {
      if (internalTarget.winCondition == WinCondition.CollectTargetItems ||
          internalTarget.winCondition == WinCondition.DestroyTargetItems)
      {
        foreach (var target in targetCandies)
        {
          bool skip = target.ItemKind == ItemKind.Mega || target.ItemKind == ItemKind.Chocolate;
          if (skip)
          {
            continue;
          }
          if (target.Count > 0)
          {
            bool color = target.ItemKind == ItemKind.Normal || target.ItemKind == ItemKind.LineHorizontal ||
                         target.ItemKind == ItemKind.LineCandy || target.ItemKind == ItemKind.Fantik ||
                         target.ItemKind == ItemKind.LineVertical;
            if (color)
            {
              // Colour values run from 1 to numberOfColours, so a colour within that range can
              // still spawn. Example: with 5 colours, colour 3 is skipped.
              if (The.level.numberOfColours >= (int) target.Color)
              {
                continue;
              }
              bool generatorOk = false;
              foreach (ItemGeneratorConfig g in The.level.ItemGenerator)
              {
                if (g.ItemKind == ItemKind.Normal && g.ColorKind == target.Color)
                {
                  generatorOk = true;
                }
              }
              if (generatorOk)
              {
                continue;
              }
            }

            int totalAvailble = 0;
            foreach (ItemGeneratorConfig g in The.level.ItemGenerator)
            {
              if (Fit(g, target))
              {
                totalAvailble += g.Count;
              }
            }
            foreach (Cell cell in cells)
            {
              if (cell.candy != null && cell.candy.CanFit(target))
              {
                totalAvailble++;
              }
            }
            // Example: a target of 5 with 2 in generator stock and 2 on the board gives 4, so the
            // level is lost with a replay button.
            if (totalAvailble < target.Count)
            {
              lostHarvestNeeded = target.Count;
              lostHarvestLeft = totalAvailble;
              lostHarvestKind = target.ItemKind;
              lostHarvestColor = target.Color;
              Debug.LogError("It is not possible reach target " + lostHarvestNeeded + "x" + lostHarvestKind + "/" +
                             lostHarvestColor + ". Left only " + lostHarvestLeft);
              Lose(LostCondition.NoPossibleHarvest, The.scenesLogic.Replay);
              return;
            }
          }
        }
      }
    }
  }

  int lostHarvestNeeded, lostHarvestLeft;
  ItemKind lostHarvestKind;
  ColorKind lostHarvestColor;

  /// <summary>
  /// A generator counts for a target when the colours match (a target without colour matches any)
  /// and the kinds match; Bomb generators also count for BombDefused targets.
  /// </summary>
  bool Fit(ItemGeneratorConfig g, ItemCount target)
  {
    if (target.Color != g.ColorKind && target.Color != ColorKind.None)
    {
      return false;
    }
    if (g.ItemKind == target.ItemKind)
    {
      return true;
    }
    if (g.ItemKind == ItemKind.Bomb)
    {
      if (target.ItemKind == ItemKind.BombDefused)
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Chocolate spreads after a move in which none was destroyed, unless the level spreads it on a
  /// timer.
  /// </summary>
  public void CheckChocolate()
  {
    if (!anyChocolateKilled && !The.level.IsChocolateTimer)
    {
      Chocolate.EatNeighnour();
    }
    anyChocolateKilled = false;
  }

  public bool IsChangeling(CandyObject candyObject)
  {
    return changelingCandies.Contains(candyObject);
  }

  /// <summary>
  /// Handles water reaching a cell: applies a checkpoint once, floods the candy, checks for a win
  /// at the output gate, and switches the animation of a gate the water reached.
  /// </summary>
  public void OnWaterFlood(int x, int y)
  {
    Cell c = GetCell(x, y);
    if (c != null)
    {
      int checkpoint = c.checkpoint;
      // Checkpoint 0 is never applied. Example: reaching a checkpoint with setMoves 8 after 12
      // moves sets MoveLimit to 20.
      if (checkpoint > 0 && The.section.checkpoints.Count > checkpoint && !checkpointUsed[checkpoint])
      {
        checkpointUsed[checkpoint] = true;
        Checkpoint cp = The.section.checkpoints[checkpoint];
        int set = cp.setMoves;
        if (set > 0)
        {
          MoveLimit = (pint)((int)moves + set);
          GameGui.instance.Sync();
        }
        SoundUtils.PlaySound(SoundFxManager.instance.checkpoint, 1f);
      }

      if (c.candy != null)
      {
        c.candy.OnWaterFlood();
      }
      if (GetReachedGateByWater(false) != null)
      {
        waterReachedFinish = true;
        CheckWin();
      }
    }

    if (inputGateGO != null && inputGate.FitCoords(The.section.numberOfColumns, The.section.numberOfRows, x, y))
    {
      Animator ga = inputGateGO.GetComponent<Animator>();
      if (ga != null)
      {
        ga.SetBool("switch", true);
      }
    }

    if (outputGateGO != null && outputGate.FitCoords(The.section.numberOfColumns, The.section.numberOfRows, x, y))
    {
      Animator ga = outputGateGO.GetComponent<Animator>();
      if (ga != null)
      {
        ga.SetBool("switch", true);
      }
    }
  }

  /// <summary>
  /// Returns the first input or output gate whose cell is flooded, or null.
  /// </summary>
  public Gate GetReachedGateByWater(bool input)
  {
    foreach (Gate g in The.section.gate)
    {
      int x, y;
      g.GetShiftedCoords(The.section.numberOfColumns, The.section.numberOfRows, 1, 1, out x, out y);
      if (input && IsInputGate(g) || !input && IsOutputGate(g))
      {
        if (waterFlow.IsFlooded(x, y))
        {
          return g;
        }
      }
    }
    return null;
  }

  /// <summary>
  /// Scrolls the holder toward the position that CalculateBounds asks for, in steps of
  /// LevelShiftSpeed per second. The first step takes a timer lock, a Lock, a fall lock, an input
  /// block and a processing count; once the target is reached these are released, generators are
  /// recalculated, newly shown rows are checked for matches, and the overview and demo states move
  /// on.
  /// </summary>
  IEnumerator ShiftLevel()
  {
    if (scrollState == ScrollState.None)
    {
      yield break;
    }
    bool scrolledAnything = false;
    int oldMaxVisibleRow = maxVisibleRow;
    while (true)
    {
      CalculateBounds();
      Vector2 need, current;
      GetScrollStatus(out need, out current);
      if (Vector2.Distance(need, current) > 0.0001f)
      {
        if (!scrolledAnything)
        {
          LockTimer();
          Lock();
          LockFall();
          BlockInput();
          IncProcessing();
          scrolledAnything = true;
        }

        CandiesHolder.transform.localPosition = Vector3.MoveTowards(CandiesHolder.transform.localPosition,
          originalCandiesHolderPosition + new Vector3(need.x, need.y * Cell.height, 0),
          Time.deltaTime * LevelShiftSpeed);
      }
      else
      {
        break;
      }
      yield return null;
    }

    if (scrolledAnything)
    {
      if (!The.level.disableDynamicBorderGenerators)
      {
        SetupCellGenerators();
      }
      // Rows that came into view at the bottom are checked for matches they already contain.
      for (int row = oldMaxVisibleRow + 1; row <= maxVisibleRow; row++)
      {
        OnRowBecomesVisible(row);
      }
      Unlock();
      UnlockTimer();
      UnlockFall();
      UnblockInput();
      DecProcessing();
      switch (scrollState)
      {
        case ScrollState.InitialOverview:
          if (inputGate != null)
          {
            scrollState = ScrollState.WaterDemo;          
          }
          else
          {
            scrollState = ScrollState.Default;
          }
          break;
        case ScrollState.WaterDemo:
          scrollState = ScrollState.Default;
          break;
        default:
          break;
      }
    }
  }

  void OnRowBecomesVisible(int row)
  {
    for (int column = 0; column < The.level.numberOfColumns; column++)
    {
      Cell c = cells[row, column];
      if (c.candy != null)
      {
        c.candy.CheckBurn(false);
      }
    }
  }

  /// <summary>
  /// Recomputes the window. minVisibleRow only grows, and followRow is its middle. Example: 20 rows
  /// and a top row of 5 give rows 5 to 13 and followRow 9. Water levels keep the camera near the
  /// water, and the borders show only while rows are hidden past them.
  /// </summary>
  void CalculateBounds()
  {
    int prevMinVisible = minVisibleRow;
    minVisibleRow = Mathf.Max(minVisibleRow, GetTopVisibleRow());
    maxVisibleRow = Mathf.Min(The.level.numberOfRows - 1, minVisibleRow + MaxVerticalVisibleRows - 1);
    followRow = (minVisibleRow + maxVisibleRow) / 2;

    if (scrollState == ScrollState.WaterDemo && GetReachedGateByWater(true) != null)
    {
      scrollState = ScrollState.Default;
    }

    // During the water demo the camera trails by initialScrollShift rows but not past the water
    // height; during the outro it follows the water up to waterAddYafter + rows -
    // outroScrollOffset.
    if (waterFlow != null)
    {
      int minY = waterFlow.maxYfilled;
      if (scrollState == ScrollState.WaterDemo && followRow > minY)
      {
        followRow -= initialScrollShift;
        followRow = Mathf.Max(followRow, minY);
      }
      if (scrollState == ScrollState.WaterOutro)
      {
        followRow = Mathf.Max(followRow, minY);
        int max = waterAddYafter + The.level.numberOfRows - outroScrollOffset;
        if (minY > max)
        {
          followRow = max;
        }
      }
    }
    
    if (BottomBorder != null)
    {
      BottomBorder.gameObject.SetActive(maxVisibleRow + 1 < The.level.numberOfRows);
    }
    if (TopBorder != null)
    {
      TopBorder.gameObject.SetActive(minVisibleRow > 0);
    }

    if (minVisibleRow != prevMinVisible)
    {
      ScheduleCheckPossibleMoves();
    }
  }

  /// <summary>
  /// Lowest top row needed by any followed kind, clamped to 0..GetMaxPossibleTopRow; with nothing
  /// to follow it becomes the last possible top row.
  /// </summary>
  int GetTopVisibleRow()
  {
    int result = int.MaxValue;
    foreach (ItemKind follow in follows)
    {
      int needRowForFollow = GetTopVisibleRowForFollow(follow);
      result = Math.Min(result, needRowForFollow);
    }
    int maxPossibleTopRow = GetMaxPossibleTopRow();
    return Mathf.Clamp(result, 0, maxPossibleTopRow);
  }

  int followRow, followColumn;

  /// <summary>
  /// Top row that keeps a followed item in view: 3 rows above the first match found from
  /// minVisibleRow down, the first movable candy itself for NonEmpty, 4 rows above the water
  /// height, or the last window for LastRow. Returns int.MaxValue when nothing matches.
  /// </summary>
  int GetTopVisibleRowForFollow(ItemKind follow)
  {
    if (follow == ItemKind.Water_OnlyFollow)
    {
      return waterFlow.maxYfilled - 4;
    }
    if (follow == ItemKind.LastRow_OnlyFollow)
    {
      return The.level.numberOfRows - MaxVerticalVisibleRows;
    }
    for (int r = minVisibleRow; r < The.level.numberOfRows; r++)
    {
      for (int c = 0; c < The.level.numberOfColumns; c++)
      {
        Cell cell = GetCell(c, r);
        if (follow == ItemKind.NonEmpty_OnlyFollow && cell.candy != null && cell.candy.CanMove())
        {
          return r;
        }

        if (cell.candy != null && cell.candy.GetKind() == follow)
        {
          return r - 3;
        }
        if (follow == ItemKind.MovingJelly && cell.movingJelly != null)
        {
          return r - 3;
        }
        if (follow == ItemKind.AnyChangeling && IsChangeling(cell.candy))
        {
          return r - 3;
        }
        if (follow == ItemKind.Jelly && cell.content != null)
        {
          if (cell.content.GetCellKind() == CellKind.Jelly1 || cell.content.GetCellKind() == CellKind.Jelly2 ||
              cell.content.GetCellKind() == CellKind.Jelly3 || cell.content.GetCellKind() == CellKind.Jelly4)
          {
            return r - 3;
          }
        }
        if (follow == ItemKind.Special_OnlyFollow)
        {
          if (cell.candy != null && (IsSpecialKind(cell.candy.GetKind()) || cell.movingJelly != null) ||
              cell.content != null)
          {
            return r - 3;
          }
        }
      }
    }
    return int.MaxValue;
  }

  /// <summary>
  /// Example: 20 rows gives 11, the top row of the last full window.
  /// </summary>
  static int GetMaxPossibleTopRow()
  {
    return The.level.numberOfRows - MaxVerticalVisibleRows;
  }

  /// <summary>
  /// Kinds counted by Special_OnlyFollow, besides moving jelly and any cell content.
  /// </summary>
  bool IsSpecialKind(ItemKind kind)
  {
    return kind == ItemKind.Creme1 || kind == ItemKind.Creme2 || kind == ItemKind.Creme3 || kind == ItemKind.Creme4
           || kind == ItemKind.Harvest || kind == ItemKind.HarvestWater || kind == ItemKind.FlowerDry
           || kind == ItemKind.Bomb || kind == ItemKind.Chocolate || kind == ItemKind.Tornado;
  }

  /// <summary>
  /// Yields visible cells row by row from top to bottom, left to right; visibleCellsColsFirst
  /// yields the same cells column by column.
  /// </summary>
  public IEnumerable<Cell> visibleCells
  {
    get
    {
      for (int row = minVisibleRow; row <= maxVisibleRow; row++)
      {
        for (int column = 0; column < The.level.numberOfColumns; column++)
        {
          yield return cells[row, column];
        }
      }
    }
  }

  public IEnumerable<Cell> visibleCellsColsFirst
  {
    get
    {
      for (int column = 0; column < The.level.numberOfColumns; column++)
      {
        for (int row = minVisibleRow; row <= maxVisibleRow; row++)
        {
          yield return cells[row, column];
        }
      }
    }
  }

  /// <summary>
  /// With a fixed seed, min == max returns max, and otherwise Next() % (max - min) + min, so
  /// RandomRange(0, 3) yields 0, 1 or 2, like UnityEngine.Random.Range for integers.
  /// </summary>
  public int RandomRange(int min, int max)
  {
    if (fixedRandomSeed)
    {
      if (min == max)
      {
        return max;
      }
      return fixedRandom.Next() % (max - min) + min;
    }
    return UnityEngine.Random.Range(min, max);
  }

  public void SetFixedRandom(int randomSeed1)
  {
    fixedRandomSeed = true;
    fixedRandom = new System.Random(randomSeed1);
  }

  /// <summary>
  /// Under the gravity rules water may enter a board cell only in the direction of that cell's
  /// gravity; off-board positions and other rules allow any direction.
  /// </summary>
  public bool IsAllowedWaterFlow(int x, int y, GravityDirection dir)
  {
    switch (waterFlowRule)
    {
      case WaterFlowRule.Default:
        return true;
      case WaterFlowRule.Gravity:
      case WaterFlowRule.GravityDiagonal:
        Cell c = GetCell(x, y);
        if (c != null)
        {
          return c.cellConfig.gravity == dir;
        }
        return true;
      default:
        return true;
    }
  }

  /// <summary>
  /// Null for off-board coordinates or an empty cell.
  /// </summary>
  public CandyObject GetCandy(int x, int y)
  {
    Cell c = GetCell(x, y);
    if (c != null)
    {
      return c.candy;
    }
    return null;
  }

  public CandyObject GetCandy(Coords coords)
  {
    return GetCandy(coords.x, coords.y);
  }

  #endregion
}
