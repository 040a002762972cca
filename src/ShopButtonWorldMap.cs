/*
 * Runs a world-map shop button that is greyed out until progress reaches its level and that opens
 * the ruby shop when clicked. Its children are shown only while the object is visible to a camera.
 */
using UnityEngine;

public class ShopButtonWorldMap : MonoBehaviour {
    public int levelIndex;

    void Awake()
    {
        var maxUnlockedLevel = ProgressLogic.GetMaxUnlockedLevelAndCampaign();
        Debug.Log(maxUnlockedLevel);
        if (maxUnlockedLevel != null)
        {
            // For example, with 5 as the highest unlocked total index and levelIndex 8, the button
            // is disabled. If no level is unlocked yet, neither branch runs and the button keeps
            // its scene state.
            if (maxUnlockedLevel.GetTotalIndex() < levelIndex)
            {
                DisableButton();
            }
            else
            {
                EnableButton();
            }
        }
    }



    void OnBecameVisible()
    {
        NGUITools.SetActiveChildren(gameObject, true);
    }

    void OnBecameInvisible()
    {
        NGUITools.SetActiveChildren(gameObject, false);
    }

    void OnMouseDown()
    {
        if (IngamePopupGeneral.PopupsShown()) {
            return;
        }

        Debug.Log("Showing shop?");
        PopupManager.OpenShop(ShopFocusType.Ruby, null);
    }

    void EnableButton()
    {
        UIUtils.SetEnabled(transform, true);

        var collider = transform.GetComponent<Collider>();
        if (collider != null)
        {
            collider.enabled = true;
            // When enabled, the collider is a trigger so it still gets mouse events without
            // physical contact.
            collider.isTrigger = true;
        }
    }

    void DisableButton()
    {
        UIUtils.SetEnabled(transform, false);

        var collider = transform.GetComponent<Collider>();
        if (collider != null)
        {
            collider.enabled = false;
            collider.isTrigger = false;
        }
    }
}
