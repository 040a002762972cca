/*
 * Records a UI button press as an analytics event. CollectButtonClick first checks that
 * button-click analytics are enabled. It then builds a slash-separated path from the pressed
 * object's transform up to its root and hands the new event to StatisticCollector. SerializeJson
 * turns the event into a JSON object tagged "_t": "ButtonClick", writing the click's own fields
 * first and then the fields inherited from GameStat, skipping any that is null or zero.
 */
using GameSpace;
using System;
using System.Collections.Generic;
using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;

public class ButtonClick : GameStat
{
    public string name;
    public string path;
    public bool canClick;

    public static void CollectButtonClick( string name, Transform transform, bool canClick )
    {
        if ( The.setup.CheckAnalyticsKindEnabled( AnalyticsKind.ButtonClick ) == false )
            return;

        // Names are gathered leaf-first while climbing parents; a null transform leaves the list
        // empty, and the path becomes "".
        List<string> listView = new List<string>();
        while ( transform != null )
        {
            listView.Add( transform.name );
            transform = transform.parent;
        }

        // Reversing puts the root first, so a button "Play" under "Menu" under "Canvas" yields
        // "Canvas/Menu/Play".
        listView.Reverse();

        var path = String.Join( "/", listView.ToArray() );

        var click = new ButtonClick() { name = name, path = path, canClick = canClick };

        StatisticCollector.Add( click );
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public override JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();

        json.Add( "_t", "ButtonClick" );

        if ( name != null )
        {
            json.Add( "name", name );
        }

        if ( path != null )
        {
            json.Add( "path", path );
        }

        // Only true is written; a false canClick leaves the key out, in the same way that zero
        // numbers below are left out.
        if ( canClick )
        {
            json.Add( "canClick", canClick );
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
