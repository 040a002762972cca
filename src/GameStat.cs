using Boomlagoon.JSON;

// An analytics event for the game server. Its kind fills its own fields; StatisticCollector.Add fills the ones every event has.
public abstract class GameStat : AbstractRequest
{
	public string id;
	public string evnt;
	public string levelName;
	public long time;
	public string eventDate;
	public float sceneTime;
	public string sceneName;
	public string platform;
	public int rubies;
	public int levelsVersion;

	protected GameStat()
	{
		evnt = GetType().Name;
	}

	protected GameStat(string evnt)
	{
		this.evnt = evnt;
	}

	// Events are sent in batches, as one array
	public override string url
	{
		get { return "statistics"; }
	}

	public abstract JsonObject SerializeJson();
}
