using UnityEngine;

/// <summary>
/// A small picture of a level's board.
/// </summary>
public abstract class MinimapAbstract : MonoBehaviour
{
	internal abstract void SetLevelConfig(LevelConfigAbstract newlevelConfig);
}
