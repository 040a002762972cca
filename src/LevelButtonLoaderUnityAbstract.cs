using UnityEngine;

/// <summary>
/// A place of a level on the map: names itself after the level and loads its level into the level button it holds.
/// </summary>
public abstract class LevelButtonLoaderUnityAbstract : MonoBehaviour
{
	public LevelButtonNew levelButton;
	public int subLevelIndex;

	protected virtual void Awake()
	{
		gameObject.name = GenerateDesiredButtonName();
		SetLevelToInternalLevelButton();
	}

	protected abstract string GenerateDesiredButtonName();

	public abstract void SetLevelToInternalLevelButton();

	public abstract int GetTotalLevelIndex();
}
