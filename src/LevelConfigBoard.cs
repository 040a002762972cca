/*
 * Derives two- and three-star score targets from the base TargetScore using two multipliers.
 * CheckAndFix turns the multipliers into absolute targets, for example 1000 × 1.25 = 1250 and 1000
 * × 1.5 = 1500. BeforeSave does the reverse when a target was set directly: a TargetScore2 of 1300
 * gives a multiplier of 1.3. The board also holds the goal item counts, the item generators, and
 * the tutorial steps with their random seed.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public abstract class LevelConfigBoard : LevelConfigAbstract
{
    [Header("LevelConfigBoard")]
    public const float DefaultSecondStarKoef = 1.25f;
    public const float DefaultThirdStarKoef  = 1.50f;

	public float secondStarKoef = DefaultSecondStarKoef;
	public float thirdStarKoef	= DefaultThirdStarKoef;
	
	internal int TargetScore2;
	internal int TargetScore3;
	
	public List<ItemCount> TargetCandies = new List<ItemCount>();
	
	public List<ItemGeneratorConfig> ItemGenerator = new List<ItemGeneratorConfig>();
	
	public int tutorialRandomSeed;
	public List<TutorialStep> tutorial = new List<TutorialStep>();
	
	protected LevelConfigBoard() {}

    public string GetIntegrityCheckError()
    {
		// Returns null when valid. The third multiplier must be strictly greater than the second,
		// and the second must be positive.
		if(thirdStarKoef <= secondStarKoef || secondStarKoef <= 0)
            return string.Format("Second and third star koef are WRONG: {0} {1}", secondStarKoef, thirdStarKoef);
        return null;
    }

    public static CellConfig GetDefaultCell()
    {
        CellConfig config = new CellConfig();
        config.SetDefault();
        return config;
    }

    public override void BeforeSave()
    {
		base.BeforeSave();

		// A zero target means no absolute value was set, so the stored multiplier is kept.
		if (TargetScore2 != 0)
		{
			secondStarKoef = (float)TargetScore2 / (float)TargetScore;
		}
		if (TargetScore3 != 0)
		{
			thirdStarKoef = (float)TargetScore3 / (float)TargetScore;
		}
    }
	
	public override int GetNeededScoreFor(int stars)
	{
		switch (stars)
		{
			case 3:
				// The cast truncates: 999 × 1.25 = 1248.75 gives 1248.
				return (int)(TargetScore * thirdStarKoef);
			case 2:
				return (int)(TargetScore * secondStarKoef);
			case 1:
				return TargetScore;
			default:
				Debug.LogError("Unknown stars: " + stars);
				return TargetScore;
		}
	}
	
	public override void CheckAndFix()
	{
		base.CheckAndFix();
		
		if (float.IsNaN(secondStarKoef))
			secondStarKoef = DefaultSecondStarKoef;
		// Clamping to at least 1 keeps the 2- and 3-star targets no lower than the 1-star score.
		// CheckAndFix does not order the two multipliers; only GetIntegrityCheckError checks that.
		secondStarKoef = Mathf.Max(1.0f, secondStarKoef);

		if (float.IsNaN(thirdStarKoef))
			thirdStarKoef = DefaultThirdStarKoef;
		thirdStarKoef = Mathf.Max(1.0f, thirdStarKoef);
		
		TargetScore2 = (int)(TargetScore * secondStarKoef);
		TargetScore3 = (int)(TargetScore * thirdStarKoef);
	}
	
	public override string GetWinConditionDescription()
	{
		StringBuilder b = new StringBuilder();
		
		b.Append(base.GetWinConditionDescription());
		
		foreach(var candie in TargetCandies)
		{
			// Argument order yields text like "; Kind Color x 5", with the count placed last.
			b.AppendFormat("; {1} {2} x {0}", candie.Count, candie.ItemKind, candie.Color);
		}
		
		return b.ToString();
	}
}
