/*
 * On the world map, pans the camera from the level seen last to the newest unlocked level.
 * lastSeenLevel is static, so it persists across visits to the map within one run. On a first
 * visit, or when there is nothing new, the camera jumps straight to the highest unlocked level.
 * Otherwise a coroutine walks the level buttons: it centres on the first, zooms in, pans from
 * button to button, stops at the target and zooms back to 1.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Скролл на нужный уровень
/// </summary>
public class WorldMapMilkMonsters : WorldMapLogic
{
	[Header("Milk monsters")]
    [Range(0, 10)]
    public float cameraSpeed = 2;
    [Range(0, 5)]
    public float cameraZoom = 2;
    [Range(0, 3)]
    public float zoomTime = 1f;
    
	protected override void ScrollToNextLevel()
	{
		if (The.progress == null) return; // Settings only
 
		// Moves the start back to the level just played. Example: if lastSeenLevel is 12 and level
		// 7 was just played, the pan starts at 7.
		if (The.level && WorldMapMilkMonsters.lastSeenLevel > The.level.levelParameters.index)
			WorldMapMilkMonsters.lastSeenLevel = The.level.levelParameters.index;

        
        CampaignLevelIndex lastUnlockedLevelIndex = ProgressLogic.GetMaxUnlockedLevelAndCampaign();
  
        // Jumps without animation on the first visit (-1) or when no level newer than the one seen
        // last is unlocked.
        if (WorldMapMilkMonsters.lastSeenLevel < 0 || WorldMapMilkMonsters.lastSeenLevel >= lastUnlockedLevelIndex.levelIndex) {
			WorldMapMilkMonsters.lastSeenLevel = lastUnlockedLevelIndex.levelIndex;
			ScrollToLevel(lastUnlockedLevelIndex, false);
            return;
        }

        Debug.Log("ra001: Scroll to level: ");
        StartCoroutine( ScrollToLevel() );

    }
    
	private static int lastSeenLevel = -1;

    private IEnumerator ScrollToLevel() {
        // The target is the highest unlocked level, or the current level if that is lower.
        int nextLevel = ProgressLogic.GetMaxUnlockedLevelAndCampaign().levelIndex;
        if (The.level && The.level.levelParameters.index < nextLevel)
			nextLevel = The.level.levelParameters.index;
 
        float zTime = zoomTime;

        LevelButtonNew prevButton = null;

        foreach (LevelButtonNew button in CampaignsMap.GetLevelButtonList())
        {
            Debug.Log("Last seen level is this: " + lastSeenLevel);
            // Buttons below lastSeenLevel are skipped, so the walk starts at the level seen last.
            if (button.levelIndex < lastSeenLevel) {
                Debug.Log("Last seen level is smaller than levelIndex");
                continue; // skip existing levels
            }
 
            Debug.Log("Goto level: " + button.levelIndex);

            // Snaps to the first button, waits 0.5 s, then zooms from 1 to cameraZoom over
            // zoomTime while recentring each frame. Example: with zoomTime 1 and cameraZoom 2, the
            // zoom is 1.5 after half a second.
            if (prevButton == null) // first level
            {
                prevButton = button;
                Debug.Log("Previous button: " + prevButton);
                CampaignsMap.SetScrollAbsolute(button.transform.position);
                yield return new WaitForSeconds(0.5f);
 
                zTime = zoomTime;
                while (zTime > 0)
                {
                    zTime -= Time.deltaTime;
                    CampaignsMap.defaultScrollZoom = Mathf.Lerp(1, cameraZoom, (1 - zTime / zoomTime));
                    CampaignsMap.SetScrollAbsolute(button.transform.position);
                    yield return null;
                }
                CampaignsMap.defaultScrollZoom = cameraZoom;
            }
            else // next levels
            {
                yield return GoToLevel(prevButton, button);
				prevButton = button;
				Debug.Log("New previous button after move: " + prevButton);

                // lastSeenLevel is updated only here. If no button reaches the target, it stays as
                // it was.
                if (button.levelIndex >= nextLevel)
                {
    				Debug.Log("Next level is higher or equals levelIndex - nextlevel IS: " + nextLevel);

                    lastSeenLevel = button.levelIndex;
                    break;
                }
            }
        }
 
        // Zooms back from cameraZoom to 1 over zoomTime.
        zTime = zoomTime;
        while (zTime > 0)
        {
            zTime -= Time.deltaTime;
            CampaignsMap.defaultScrollZoom = Mathf.Lerp(cameraZoom, 1, (1 - zTime / zoomTime));
            yield return null;
        }
        CampaignsMap.defaultScrollZoom = 1;
    }
 
    /// <summary>
    /// Moves cameraSpeed units per second until within 0.05 of the target, without a final snap.
    /// Example: a distance of 3 at speed 2 takes about 1.5 s.
    /// </summary>
    private IEnumerator GoToLevel(LevelButtonNew prevButton, LevelButtonNew button) {
        Vector3 posFrom = prevButton.transform.position;
        Vector3 posTo = button.transform.position;
        while (Vector3.Distance(posFrom, posTo) > 0.05f)
        {
            posFrom = Vector3.MoveTowards(posFrom, posTo, Time.deltaTime * cameraSpeed);
            CampaignsMap.SetScrollAbsolute(posFrom.x, posFrom.y);
            yield return null;
        }
    }
}
