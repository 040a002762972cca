/*
 * Reacts to the player entering a story zone by choosing one of the inspector-configured events
 * for that zone. The event chosen is the one whose passedLevel equals the total index of the
 * highest unlocked level minus one. CheckTriggers runs the event only when its condition is
 * OnEnterScene, and Execute acts only on PopUp events: it shows a popup after a delay and spawns
 * 3D objects with delays that add up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Управляет историей, спавнит 3d обекты и запускает нужные окна после выполнения какихто действий, после уровней и т.д
/// </summary>
public class StoryManager : StoryManagerAbstract
{
    [Header("Only popup in worldmap after level works!")]
    public List<StoryEvent> events;

    protected override void CheckTriggers(StoryZone zone)
    {
    	base.CheckTriggers(zone);
    	List<StoryEvent> possibleEvents = GetEventsForZone(zone);
    	if (possibleEvents.Count > 0)
    	{
    		StoryEvent eventToExecute = EventToExecute(possibleEvents);
    		if (eventToExecute != null)
    		{
    			// Only the OnEnterScene condition leads to execution. A selected event with any
    			// other condition is silently ignored.
    			switch (eventToExecute.condition)
    			{

                    case StoryCondition.OnEnterScene:
    				Execute(eventToExecute);
                    break;
    			}
    		}
    	}
    	
    }

    /// <summary>
    /// Reports a matching event without checking its condition, so it can return true for an event
    /// that CheckTriggers would not run.
    /// </summary>
    protected override bool StoryEventPresent(StoryZone zone)
    {
    	List<StoryEvent> possibleEvents = GetEventsForZone(zone);
    	if (possibleEvents.Count > 0)
    	{
    		StoryEvent eventToExecute = EventToExecute(possibleEvents);
    		if (eventToExecute != null)
    		{
    			return true;
    		}
    	}	
    	return false;
    }


    private List<StoryEvent> GetEventsForZone(StoryZone zone) {
    	List<StoryEvent> possibleEvents = new List<StoryEvent>();

        foreach (StoryEvent e in events) {
    		if (e.actionPlace == zone) {
    			possibleEvents.Add(e);
    		}
    	}
    	return possibleEvents;
    }

    /// <summary>
    /// The last matching event in the list wins. Example: if the highest unlocked total index is 5,
    /// the events with passedLevel 4 qualify, and the later one is returned.
    /// </summary>
    private StoryEvent EventToExecute(List<StoryEvent> possibleEvents)
    {
        CampaignLevelIndex currentLevelIndex = ProgressLogic.GetMaxUnlockedLevelAndCampaign();
        StoryEvent eventToExecute = null;
        foreach (StoryEvent se in possibleEvents) {
            if (se.passedLevel == (currentLevelIndex.GetTotalIndex() - 1))
            {
                eventToExecute = se;
            }
        }
        return eventToExecute;
    }


    private void Execute(StoryEvent e)
    {
        if (e.action == StoryAction.PopUp)
        {
            UIUtils.SetTimeout(() =>
            {
				// The popup enum is passed on as an int.
				ConfirmPopup.ShowPopup(Localization.Get("LocalizationKey"), (int)e.popup);
			}, e.delayMS, string.Empty, true, false);
            if (e.objectsToSpawn.Count > 0)
            {
                // Spawn delays add up. Example: with an event delay of 1000 and objects at 200 and
                // 300, the objects spawn at 1200 ms and 1500 ms.
                float eventDelay = e.delayMS;
                //3d objects spawn
                foreach (StoryGameObjectsToSpawn go in e.objectsToSpawn)
                {
                    eventDelay += go.delayMS;
                    StartCoroutine(ObjectSpawner(go, eventDelay));
                }
            }
        }
    }

    private IEnumerator ObjectSpawner(StoryGameObjectsToSpawn go, float delay) {
        // Converts milliseconds to the seconds that WaitForSeconds expects.
        yield return new WaitForSeconds(delay * 0.001f);
        Instantiate(go.prefab, go.position, Quaternion.identity);
    }
}
[System.Serializable]
public class StoryEvent
{
    public StoryZone actionPlace;
    public StoryCondition condition;
    public StoryAction action;
    public int delayMS;
    public int passedLevel;
    public StoryPopups popup;
    public List<StoryGameObjectsToSpawn> objectsToSpawn;
}
