/*
 * Records the outcome of one played level and hands it to StatisticCollector. CollectLevelStat
 * fills a LevelStat from the level's campaign and index plus the figures passed in, adds it to the
 * collector and flushes at once. SerializeJson writes a "_t" type tag, then each own field and
 * each inherited GameStat field only when it is set. Set means non-null, non-zero or true, and for
 * lostReason non-empty. Serialize returns that object as text.
 */
using Boomlagoon.JSON;

// The statistics of one finished level (won or lost), sent by the statistic collector.
public class LevelStat : GameStat
{
    public string campaign;
    public int levelIndex;
    public int score;
    public int stars;
    public string lostReason;
    public bool win;
    public bool replay;
    public int usedBoosters;
    public int startingRubies;
    public int deltaRubies;
    public int finalRubies;
    public int moves;
    public int passedTime;

    public static void CollectLevelStat(LevelConfig level, int score, int stars, string lostReason, bool win, bool replay,
        int usedBoosters, int startingRubies, int deltaRubies, int finalRubies, int moves, int passedTime)
    {
        // The campaign is kept as the enum's name text, so it is never null here and is always
        // serialized.
        var levelStat = new LevelStat()
        {
            campaign = level.levelParameters.campaign.ToString(), levelIndex = level.levelParameters.index,
            score = score, stars = stars, lostReason = lostReason, win = win, replay = replay, usedBoosters = usedBoosters,
            startingRubies = startingRubies, deltaRubies = deltaRubies, finalRubies = finalRubies, moves = moves, passedTime = passedTime,
        };

        // Flush follows Add at once, so this statistic is not left waiting in the collector for a
        // later flush.
        StatisticCollector.Add(levelStat);
        StatisticCollector.Flush();
    }

    public override string Serialize()
    {
        return this.SerializeJson().ToString();
    }

    public override JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();

        // The "_t" tag names the stat type and is always written, unlike every field after it.
        json.Add( "_t", "LevelStat" );

        if ( campaign != null )
        {
            json.Add( "campaign", campaign );
        }

        if ( levelIndex != 0 )
        {
            json.Add( "levelIndex", levelIndex );
        }

        if ( score != 0 )
        {
            json.Add( "score", score );
        }

        if ( stars != 0 )
        {
            json.Add( "stars", stars );
        }

        // An empty lostReason is dropped as well as a null one; it is the only field checked for
        // emptiness rather than just null.
        if ( !string.IsNullOrEmpty( lostReason ) )
        {
            json.Add( "lostReason", lostReason );
        }

        // False flags and zero counts are omitted, so a reader must treat a missing key as false
        // or 0; a deltaRubies of 0 disappears, while a negative one is written.
        if ( win )
        {
            json.Add( "win", win );
        }

        if ( replay )
        {
            json.Add( "replay", replay );
        }

        if ( usedBoosters != 0 )
        {
            json.Add( "usedBoosters", usedBoosters );
        }

        if ( startingRubies != 0 )
        {
            json.Add( "startingRubies", startingRubies );
        }

        if ( deltaRubies != 0 )
        {
            json.Add( "deltaRubies", deltaRubies );
        }

        if ( finalRubies != 0 )
        {
            json.Add( "finalRubies", finalRubies );
        }

        if ( moves != 0 )
        {
            json.Add( "moves", moves );
        }

        if ( passedTime != 0 )
        {
            json.Add( "passedTime", passedTime );
        }

        // From here on the fields come from GameStat and follow the same rule of writing only set
        // values.
        if ( this.id != null )
        {
            json.Add( "id", this.id );
        }

        if ( this.evnt != null )
        {
            json.Add( "evnt", this.evnt );
        }

        if ( this.levelName != null )
        {
            json.Add( "levelName", this.levelName );
        }

        if ( this.time != 0 )
        {
            json.Add( "time", this.time );
        }

        if ( this.eventDate != null )
        {
            json.Add( "eventDate", this.eventDate );
        }

        if ( this.sceneTime != 0 )
        {
            json.Add( "sceneTime", this.sceneTime );
        }

        if ( this.sceneName != null )
        {
            json.Add( "sceneName", this.sceneName );
        }

        if ( this.platform != null )
        {
            json.Add( "platform", this.platform );
        }

        if ( this.rubies != 0 )
        {
            json.Add( "rubies", this.rubies );
        }

        if ( this.levelsVersion != 0 )
        {
            json.Add( "levelsVersion", this.levelsVersion );
        }

        return json;
    }
}
