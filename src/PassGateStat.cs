/*
 * Reports that the player passed a gate, together with the ruby count before, the change, and the
 * count after. ReportPassGateStat has no analytics-enabled check. It builds the event, adds it to
 * StatisticCollector and calls Flush at once. SerializeJson emits a JSON object tagged "_t":
 * "PassGateStat" that omits null strings and zero numbers.
 */
using Boomlagoon.JSON;

public class PassGateStat : GameStat
{
    public string gatePassed;
    public int maxLevel;
    public int startingRubies;
    public int deltaRubies;
    public int finalRubies;

    public static void ReportPassGateStat(string gatePassedName, int startingRubies, int deltaRubies, int finalRubies)
    {
        // maxLevel is not set here, so it stays 0 and is left out of the JSON for events made by
        // this method.
        var gateStat = new PassGateStat()
        { gatePassed = gatePassedName, startingRubies = startingRubies, deltaRubies = deltaRubies, finalRubies = finalRubies, };

        StatisticCollector.Add(gateStat);
        // Flush follows Add directly, whereas InstallRefererEvent and SignatureWrong call Apply
        // after Add.
        StatisticCollector.Flush();
    }

    public override string Serialize()
    {
        return this.SerializeJson().ToString();
    }

    public override JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();

        json.Add( "_t", "PassGateStat" );

        if ( gatePassed != null )
        {
            json.Add( "gatePassed", gatePassed );
        }

        if ( maxLevel != 0 )
        {
            json.Add( "maxLevel", maxLevel );
        }

        if ( startingRubies != 0 )
        {
            json.Add( "startingRubies", startingRubies );
        }

        // Only exact zero is skipped, so negative values are written: starting 10, delta -10,
        // final 0 gives "startingRubies": 10 and "deltaRubies": -10, with no "finalRubies" key.
        if ( deltaRubies != 0 )
        {
            json.Add( "deltaRubies", deltaRubies );
        }

        if ( finalRubies != 0 )
        {
            json.Add( "finalRubies", finalRubies );
        }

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
