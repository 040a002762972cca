/*
 * Records a signature_wrong analytics event holding five strings: outsig, the request URL, text,
 * byteArrayToHexString and the response header. SendSignatureWrong requires both that
 * levelOfStatistic is at least 1 and that statisticEnabled is true. It then builds the event, adds
 * it to StatisticCollector and calls Apply. SerializeJson writes a JSON object tagged "_t":
 * "SignatureWrong", skipping null or zero fields.
 */
using Boomlagoon.JSON;
using UnityEngine;

public class SignatureWrong : GameStat
{
    public string outsig;
    public string requestUrl;
    public string text;
    public string byteArrayToHexString;
    public string responseHeader;

    /// <summary>
    /// "signature_wrong" goes to the GameStat constructor, while the JSON tag below is
    /// "SignatureWrong"; each argument is stored unchanged.
    /// </summary>
    public SignatureWrong(string outsig, string requestUrl, string text, string byteArrayToHexString, string responseHeader) : base("signature_wrong")
    {
        this.outsig = outsig;
        this.requestUrl = requestUrl;
        this.text = text;
        this.byteArrayToHexString = byteArrayToHexString;
        this.responseHeader = responseHeader;
    }

    /// <summary>
    /// This form leaves all five strings null, so only the inherited fields that are set are
    /// serialized.
    /// </summary>
    public SignatureWrong()
    {
    }

    public static void SendSignatureWrong( string outsig, string url, string text, string byteArrayToHexString, string responseHeader )
    {
        // A levelOfStatistic of 0 or below returns here before statisticEnabled is read; level 1
        // with statistics enabled sends the event, while level 0 does not.
        if ( The.setup.levelOfStatistic < 1 )
        {
            return;
        }

        if (The.setup.statisticEnabled)
        {
            // The url parameter is stored in the requestUrl field and written under the
            // "requestUrl" key.
            var signatureWrong = new SignatureWrong( outsig, url, text, byteArrayToHexString, responseHeader );

            StatisticCollector.Add( signatureWrong );

            StatisticCollector.Apply();
        }
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public override JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();

        json.Add( "_t", "SignatureWrong" );

        if ( outsig != null )
        {
            json.Add( "outsig", outsig );
        }

        if ( requestUrl != null )
        {
            json.Add( "requestUrl", requestUrl );
        }

        if ( text != null )
        {
            json.Add( "text", text );
        }

        if ( byteArrayToHexString != null )
        {
            json.Add( "byteArrayToHexString", byteArrayToHexString );
        }

        if ( responseHeader != null )
        {
            json.Add( "responseHeader", responseHeader );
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
