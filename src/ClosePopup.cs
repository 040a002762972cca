/*
 * Records a popup being closed, with the popup's name and a ClosePopupReason, as an analytics
 * event. Collection is gated by the same PopupOpenClose analytics kind as OpenPopup, so one switch
 * turns both on or off. SerializeJson then emits a JSON object tagged "_t": "ClosePopup" with null
 * or zero fields left out.
 */
using GameSpace;
using Boomlagoon.JSON;
using UnityEngine;


public class ClosePopup : GameStat
{
    public string popupName;
    public ClosePopupReason reason;

    public static void CollectClosePopup(string popupName, ClosePopupReason reason)
    {
        if (The.setup.CheckAnalyticsKindEnabled(AnalyticsKind.PopupOpenClose) == false)
            return;

        var closePopup = new ClosePopup() { popupName = popupName, reason = reason};

        StatisticCollector.Add(closePopup);
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public override JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();

        json.Add("_t", "ClosePopup");

        if (popupName != null)
        {
            json.Add("popupName", popupName);
        }

        // ClosePopupReason.NONE is omitted; any other value is written as its enum member name,
        // which is first passed through Utils.EncodeNonAsciiCharacters.
        if (reason != ClosePopupReason.NONE)
        {
            json.Add("reason", Utils.EncodeNonAsciiCharacters(reason.ToString()));
        }

        if (id != null)
        {
            json.Add("id", id);
        }

        if (evnt != null)
        {
            json.Add("evnt", evnt);
        }

        if (levelName != null)
        {
            json.Add("levelName", levelName);
        }

        // The inherited GameStat fields follow from here, in the same order as in the other event
        // types.
        if (time != 0)
        {
            json.Add("time", time);
        }

        if (eventDate != null)
        {
            json.Add("eventDate", eventDate);
        }

        if (sceneTime != 0)
        {
            json.Add("sceneTime", sceneTime);
        }

        if (sceneName != null)
        {
            json.Add("sceneName", sceneName);
        }

        if (platform != null)
        {
            json.Add("platform", platform);
        }

        if (rubies != 0)
        {
            json.Add("rubies", rubies);
        }

        if (levelsVersion != 0)
        {
            json.Add("levelsVersion", levelsVersion);
        }


        return json;
    }
}
