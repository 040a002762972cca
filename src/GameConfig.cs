using System.Collections.Generic;

// The game's build settings: its flags, the features built in, the ad ids and the levels it ships with.
public class GameConfig
{
	public List<Flag> flags = new List<Flag>();
	public List<string> featureList = new List<string>();
	public AdConfig adConfig = new AdConfig();

	public AllLevels allLevelsPrefab
	{
		get { return The.campaigns; }
	}

	public bool HasFlag(Flag flag)
	{
		return flags.Contains(flag);
	}
}
