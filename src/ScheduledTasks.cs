/*
 * Handles scheduled server tasks sent as JSON: TryProcessTasks decodes the payload and its nested
 * extra object, then runs the video-ad or ruby-multiplier handler for each key present. Each
 * handler reports the task's outcome to the server through ReportStatus; the video-ad handler does
 * so from popup and ad callbacks, after the player responds.
 */
using GameSpace;
using System;
using System.Collections;

public class ScheduledTasks
{
    private const string ParamExtra = "extra";
    private const string ParamTaskId = "taskid";
    private const string ParamVideoAdReward = "videoAdReward";
    private const string ParamRubiesMultiplier = "rubiesMultiplier";
    private const string ParamRubiesMultiplierDuration = "rubiesMultiplierDuration";

    /// <summary>
    /// Returns true when at least one known key is handled without error; bad JSON, no extra object
    /// or task id, or any exception gives false.
    /// </summary>
    public static bool TryProcessTasks(string data)
    {
        try
        {
            var processed = false;

            var tasksData = JSON.JsonDecode(data) as Hashtable;

            if (tasksData == null)
            {
                return false;
            }

            var extraData = tasksData[ParamExtra];
            Hashtable extra = null;

            if (extraData != null)
            {
                // The extra field holds JSON as a string, so it is decoded a second time.
                extra = JSON.JsonDecode(extraData.ToString()) as Hashtable;
            }
            
            if(extra == null || !extra.ContainsKey(ParamTaskId))
            {
                return false;
            }
            
            // The id is read as an int and widened to long.
            long taskId = (int) extra[ParamTaskId];

            if (extra.ContainsKey(ParamVideoAdReward))
            {
                var rubies = (int) extra[ParamVideoAdReward];
                
                ProcessExtraVideoAds(taskId, rubies);
                processed = true;
            }

            // Both handlers can run for one task.
            if (extra.ContainsKey(ParamRubiesMultiplier))
            {
                var multiplier = (int) extra[ParamRubiesMultiplier];
                // If the duration key is missing this cast throws, and the catch returns false
                // even when the video-ad handler already ran.
                var duration = (int) extra[ParamRubiesMultiplierDuration];
                
                ProcessExtraRubiesMultiplier(taskId, multiplier, duration);
                processed = true;
            }
            
            return processed;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Error while processing ScheduledTask: " + data + " -> " + e.Message);
            return false;
        }
    }

    private static void ProcessExtraRubiesMultiplier(long taskId, int multiplier, int duration)
    {
        // Earlier RubyMultiplier artifacts are removed before the new one is added.
        ProgressLogic.RemoveAllArtifacts(ArtifactKind.RubyMultiplier);
        ProgressLogic.AddArtifact(ArtifactKind.RubyMultiplier, duration, multiplier);
        
        ReportStatus(taskId, true);
    }

    private static void ProcessExtraVideoAds(long taskId, int rubies)
    {
        var place = VideoAdsPlace.ScheduledGift;
        
        // The offer runs from now until about one day later, 86,400,000 milliseconds ahead.
        var newConfig = new VideoAdEvent
        {
            adType = AdType.UnityAds,
            place = place.ToString(),
            rewardAmount = rubies,
            rewardType = RewardType.RUBIES,
            startFrom = Utils.UnixTimeMillis(),
            startTo = Utils.UnixTimeMillis() + (long) TimeSpan.FromDays(1).TotalMilliseconds
        };

        UnityAdManager.SetConfig(place.ToString(), newConfig);

        // Confirming shows the ad and reports its result from the callback; declining reports
        // failure at once.
        ConfirmPopup.ShowPopup(
            Localization.Format("VideoAdBonus", rubies),
            Localization.Get("WatchAVideo"),
            () =>
            {
                UnityAdManager.ShowAdWhenReady(place, success =>
                {
                    if (success)
                    {
                        var rewardString = UnityAdManager.Reward(place);

                        SmallItemPopup.ShowPopup(
                            IconsHelper.Get(Icons.Ruby, IconSize.Normal),
                            Localization.Get("VideoWatchedHeader"),
                            rewardString,
                            string.Empty,
                            null,
                            string.Empty,
                            null);

                        ReportStatus(taskId, true);
                    }
                    else
                    {
                        ReportStatus(taskId, false);
                    }
                });
            }, () =>
            {
                ReportStatus(taskId, false);
            });
    }

    private static void ReportStatus(long taskId, bool success)
    {
        // The body is a JSON object with one success flag, posted with no response callback.
        var data = new Hashtable
        {
            {"success", success}
        };
        
        Server.SendPostRequest(ScheduledTaskStatusRequest.CreateRequest(taskId, JSON.JsonEncode(data)), null);
    }
}
