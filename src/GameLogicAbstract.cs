/*
 * Base for a level's game logic. Awake resets moves, score and time, takes the limits from the
 * level and clears the temporary boosters. Start records the rubies held, so Lose can report how
 * they changed. The static Pause and Unpause set the time scale and notify the current logic.
 * Subclasses count their booster casts through the two-argument OnBoosterUsed.
 */
using System;
using UnityEngine;

public abstract class GameLogicAbstract : MonoBehaviour
{
  public bool test;
  public bool dev;

  internal bool gameStarted;
  internal bool gameEnded;
  internal bool gameFinished;

  internal pint moves;
  internal pint MoveLimit;
  internal pfloat passedTime;
  internal pfloat TimeLimit;
  internal pint score;

  protected int startingRubies;
  protected int completedInMoves;
  protected int completedInTime;
  private int usedBoostersCount;

  public virtual void Awake()
  {
    moves = (pint)0;
    score = (pint)0;
    passedTime = (pfloat)0f;
    MoveLimit = (pint)The.levelAbstract.MoveLimit;
    TimeLimit = (pfloat)(float)The.levelAbstract.TimeLimit;
    GlobalLogic.ClearTempBoosters();
  }

  public virtual void Start()
  {
    startingRubies = Wealth.Get(WealthType.RUBIES);
  }

  public static bool GameInProgress()
  {
    return The.gameLogicAbstract != null && The.gameLogicAbstract.gameStarted && !The.gameLogicAbstract.gameFinished;
  }

  public static void Pause()
  {
    Utils.SetTimeScale(0f);
    if (The.gameLogicAbstract != null)
    {
      The.gameLogicAbstract.PauseThis();
    }
  }

  public static void Unpause()
  {
    Utils.SetTimeScale(GlobalSetup.GetTimeScale());
    if (The.gameLogicAbstract != null)
    {
      The.gameLogicAbstract.UnpauseThis();
    }
  }

  public int LeftMoves
  {
    get
    {
      // Clamped at 0: with a limit of 20 and 23 moves made, this gives 0.
      return Mathf.Max(0, (int)MoveLimit - (int)moves);
    }
  }

  public int TimeLeft
  {
    get
    {
      // Rounded up and clamped at 0: with 12.2 seconds left, this shows 13.
      return Mathf.Max(0, Mathf.CeilToInt((float)TimeLimit - (float)passedTime));
    }
  }

  public bool CanCastNow(SpellKind spellKind)
  {
    return GlobalLogic.GetBoosterCount(spellKind) > 0;
  }

  public int UsedBoostersCount()
  {
    return usedBoostersCount;
  }

  public virtual void Win()
  {
    completedInMoves = moves;
    // Whole seconds, truncated: 41.8 seconds passed is recorded as 41.
    completedInTime = (int)(float)passedTime;
  }

  public virtual void Lose(LostCondition lostCondition, Action closeButtonAction = null)
  {
    // Only campaign losses go to the level statistics.
    if (The.gameKind == GameKind.Campaign)
    {
      int rubies = Wealth.Get(WealthType.RUBIES);
      LevelStat.CollectLevelStat(The.level, score, 0, lostCondition.ToString(), false,
        ProgressLogic.IsLevelCompleted(The.level), UsedBoostersCount(), startingRubies,
        rubies - startingRubies, rubies, moves, (int)(float)passedTime);
    }
  }

  public abstract void CastBooster(SpellKind spellKind);

  protected abstract void OnBoosterUsed(SpellKind spellKind);

  protected void OnBoosterUsed(SpellKind spellKind, bool used)
  {
    if (used)
    {
      usedBoostersCount++;
    }
  }

  public abstract bool CanPopupsPauseGame();

  public abstract void PauseThis();

  public abstract void UnpauseThis();
}
