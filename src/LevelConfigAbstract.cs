using GameSpace;

using UnityEngine;

// What every level's config holds: where the level stands (campaign, index), its win condition, target score, limits and background.
public abstract class LevelConfigAbstract : MonoBehaviour
{
	[Header("LevelConfigAbstract")]
	public LevelParameters levelParameters = new LevelParameters();

	public WinCondition WinCondition = WinCondition.Scores;
	public int TargetScore;

	public int MoveLimit;
	public int TimeLimit;

	public BackgroundKind backgroundKind;

	public bool IsMoveLimit
	{
		get { return MoveLimit > 0; }
	}

	public bool IsTimeLimit
	{
		get { return TimeLimit > 0; }
	}

	public abstract int GetNeededScoreFor(int stars);

	public virtual void BeforeSave()
	{
	}

	public virtual void CheckAndFix()
	{
		if (levelParameters == null)
			levelParameters = new LevelParameters();
	}

	public virtual string GetWinConditionDescription()
	{
		return string.Format("{0}: {1}", WinCondition, TargetScore);
	}
}
