/*
 * Holds an error report (error type, log message and stack trace) as a GameStat and serializes it
 * to a JSON object tagged "_t": "ErrorEvent". There is no collecting method in this class, so a
 * caller constructs the event and passes it on itself.
 */
using Boomlagoon.JSON;

public class ErrorEvent : GameStat
{
    public string errorType;
    public string logString;
    public string stackTrace;

    /// <summary>
    /// Passes "error" to the GameStat constructor; the three strings are stored as given, and any
    /// that is null is left out of the JSON.
    /// </summary>
    public ErrorEvent( string errorType, string logString, string stackTrace ): base("error")
    {
        this.errorType = errorType;
        this.logString = logString;
        this.stackTrace = stackTrace;
    }

    /// <summary>
    /// This form uses GameStat's parameterless constructor and leaves all three fields null, so
    /// only the inherited fields that are set get serialized.
    /// </summary>
    public ErrorEvent()
    {
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public override JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();

        json.Add( "_t", "ErrorEvent" );

        if ( errorType != null )
        {
            json.Add( "errorType", errorType );
        }

        if ( logString != null )
        {
            json.Add( "logString", logString );
        }

        if ( stackTrace != null )
        {
            json.Add( "stackTrace", stackTrace );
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
