/*
 * Pairs a list of target item counts with a win condition.
 */
using System.Collections.Generic;

public class WinTargetInternal
{
	public List<ItemCount> targetCandies;
	public WinCondition winCondition;
}
