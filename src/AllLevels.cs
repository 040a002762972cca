using System.Collections.Generic;
using System.Linq;

using UnityEngine;

// The levels that ship with the game: read once from the level files in Resources/Levels, kept across scenes, found by campaign and index.
public class AllLevels : MonoBehaviour
{
	public const string LevelsFolder = "Levels";

	public List<LevelConfigAbstract> levels = new List<LevelConfigAbstract>();

	LevelConfigAbstract playing;

	public static void InitializeLevels()
	{
		// A second call finds the levels already loaded and keeps them; they are read only once.
		if (The.campaigns != null)
		{
			return;
		}

		GameObject allLevelsObject = new GameObject("AllLevels");
		// Kept across scene loads, so the levels and the play copy outlive every scene change.
		DontDestroyOnLoad(allLevelsObject);
		AllLevels allLevels = allLevelsObject.AddComponent<AllLevels>();
		allLevels.LoadLevels(Resources.LoadAll<TextAsset>(LevelsFolder));
		The.campaigns = allLevels;
	}

	void LoadLevels(TextAsset[] files)
	{
		// With no level files the list stays empty, GetLevel returns null and GetLevelCount 0.
		if (files.Length == 0)
		{
			Debug.LogError("No levels found in Resources/" + LevelsFolder);
			return;
		}

		foreach (TextAsset file in files)
		{
			GameObject levelObject = new GameObject(file.name);
			levelObject.transform.parent = transform;
			LevelConfig level = levelObject.AddComponent<LevelConfig>();
			level.Deserialize(file.text);
			level.CheckAndFix();
			levels.Add(level);
		}
		// Sorted by campaign, then index. OrderBy is stable, so two files with the same campaign
		// and index keep file order and GetLevel finds the first.
		levels = levels.OrderBy(level => level.levelParameters.campaign).ThenBy(level => level.levelParameters.index).ToList();
		Debug.Log("Levels loaded: " + levels.Count);
	}

	public List<LevelConfigAbstract> GetLevels()
	{
		return levels;
	}

	public LevelConfigAbstract GetLevel(Campaign campaign, int index)
	{
		return levels.FirstOrDefault(level => level.levelParameters.campaign == campaign && level.levelParameters.index == index);
	}

	public int GetLevelCount(Campaign campaign)
	{
		return levels.Count(level => level.levelParameters.campaign == campaign);
	}

	// The level for one play: a copy, kept across the scene change, whose targets the play counts down while the shipped level stays as it is.
	public LevelConfigAbstract CopyForPlay(LevelConfigAbstract level)
	{
		// Only one play copy lives at a time; the previous one is destroyed first.
		if (playing != null)
		{
			Destroy(playing.gameObject);
		}
		playing = Instantiate(level, transform);
		return playing;
	}
}
