/*
 * Spawns a flying copy of a candy that heads for a UI target chosen by item and color kind, and
 * keeps per-target collected totals. CandyMovementSettings publishes itself through a static
 * instance set in Awake and searches its entry list, filled in the inspector or by
 * RegisterMovementTarget, in list order. CreateMovementObject resolves the target, places a prefab
 * copy under the UI parent matching the candy's on-screen look, then calls InitMovement.
 * CandyMovementTarget adds counts and shows the running total.
 */
using System.Collections.Generic;

using UnityEngine;

public class CandyMovementSettings : MonoBehaviour
{
    /// <summary>
    /// Null until some Awake runs; each later Awake overwrites it.
    /// </summary>
    public static CandyMovementSettings instance = null;

    public CandyMovementObject prefabMovementObject;
    public GameObject uiMovementTargetParent;
    public List<CandyItemColorEntry> uiMovementTargets = new List<CandyItemColorEntry>();

    //===============================================
    public CandyMovementTarget GetTarget(ItemKind itemKind)
    {
        // With ColorKind.None, the first entry of this item kind matches whatever its color.
        return GetTarget(itemKind, ColorKind.None);
    }

    //===============================================
    public void RegisterMovementTarget(ItemKind itemKind, ColorKind colorKind, CandyMovementTarget uiMovementTarget)
    {
        if (uiMovementTargets == null)
        {
            uiMovementTargets = new List<CandyItemColorEntry>();
        }

        CandyItemColorEntry entry = new CandyItemColorEntry();
        entry.colorKind = colorKind;
        entry.itemKind = itemKind;
        entry.uiMovementTarget = uiMovementTarget;

        // Duplicates are kept, but lookup returns the earliest matching entry, so later ones are
        // never reached.
        uiMovementTargets.Add(entry);
    }

    //===============================================
    public CandyMovementTarget GetTarget(ItemKind itemKind, ColorKind colorKind)
    {
        if (uiMovementTargets == null)
        {
            return null;
        }

        foreach (CandyItemColorEntry entry in uiMovementTargets)
        {
            if (itemKind != entry.itemKind)
            {
                continue;
            }

            // None acts as a wildcard for color.
            if (colorKind == ColorKind.None)
            {
                return entry.uiMovementTarget;
            }
            else if(colorKind == entry.colorKind)
            {
                return entry.uiMovementTarget;
            }
        }

        return null;
    }

    //===============================================
    public CandyMovementObject CreateMovementObject(CandyObject candy, ItemKind itemKind, ColorKind colorKind)
    {
        CandyMovementTarget movementTarget = GetTarget(itemKind, colorKind);
        if (movementTarget == null)
        {
            return null;
        }

        if (prefabMovementObject == null)
        {
            Logger.e("No CandyMovementObject");
            return null;
        }

        CandyMovementObject movementObject = Instantiate(prefabMovementObject);
        if (movementObject == null)
        {
            return null;
        }

        if (uiMovementTargetParent == null)
        {
            // Without a parent the copy cannot be placed, so the fresh instance is removed rather
            // than left in the scene.
            Destroy(movementObject.gameObject);
            return null;
        }

        Transform tr = movementObject.transform;
        GameObject candyGo = movementObject.gameObject;
        Transform sampleTransform = candy.transform;

        tr.parent = this.uiMovementTargetParent.transform;
        candyGo.layer = uiMovementTargetParent.gameObject.layer;

        // Maps the candy's world position to screen pixels with the main camera, then back to
        // world space through the GUI camera so the copy appears at the same spot on screen.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(sampleTransform.position);
        Vector3 localPos = GuiBase.GuiCamera.ScreenToWorldPoint(screenPos);

        // Takes the parent's depth so the copy sits on the UI plane.
        localPos.z = uiMovementTargetParent.transform.position.z;

        tr.position = localPos;

        // Example: a candy scaled 0.5 gives a copy scaled 32.
        tr.localScale = sampleTransform.localScale * 64.0f;
        tr.rotation = sampleTransform.rotation;
        candyGo.name = candy.gameObject.name + " Moving";

        SpriteRenderer sampleSr = candy.GetComponent<SpriteRenderer>();
        if (sampleSr == null)
        {
            sampleSr = candy.GetComponentInChildren<SpriteRenderer>();
        }

        SpriteRenderer movementSr = movementObject.GetComponent<SpriteRenderer>();

        if (sampleSr != null && movementSr != null)
        {
            movementSr.sprite = sampleSr.sprite;
            movementSr.material = sampleSr.material;

            // Example: a source order of 5 becomes 105, drawing the copy above the board.
            movementSr.sortingOrder = sampleSr.sortingOrder + 100;
        }

        // Called last so movement starts with position, parent and sprite already set.
        movementObject.InitMovement(candy, movementTarget, itemKind, colorKind);

        return movementObject;
    }

    //===============================================
    public void Awake()
    {
        instance = this;
    }
}

//===============================================
//===============================================
//===============================================
public class CandyMovementTarget : MonoBehaviour
{
    public ItemKind itemKind;
    public ColorKind colorKind;
    public UILabel counter;

    int collected = 0;

    //===============================================
    public void IncCollected(int count)
    {
        // Running total, so IncCollected(3) twice shows "6".
        collected += count;

        if (counter != null)
        {
            counter.text = collected.ToString();
        }
    }
}
