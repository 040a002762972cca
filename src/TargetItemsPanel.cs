/*
 * Builds and updates the row of goal badges for a level. SetTargetItemPrefab and SetLevel must be
 * called before the first SyncPanel. That first call clones the prefab once per ItemCount, in list
 * order, and positions each clone by its index; later calls only resync the existing items.
 * Animate flies every badge to each badge on another panel that shows the same kind and color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TargetItemsPanel : MonoBehaviour
{
    internal List<TargetItem> items;
    internal List<ItemCount> targetItems;

    internal TargetItem targetItemPrefab;

    internal LevelConfig currentLevel;

    public void SetTargetItemPrefab(TargetItem newTargetItemPrefab)
    {
        this.targetItemPrefab = newTargetItemPrefab;
    }

    public void SetLevel(List<ItemCount> targetItems1)
    {
        targetItems = targetItems1;
    }

    public void SyncPanel()
    {
        if (targetItemPrefab == null)
        {
            Debug.LogError("No rpefab found!:", gameObject);
            return;
        }

        // Items are built only once, so a target list set afterwards does not rebuild them.
        if (items == null)
        {
            this.items = new List<TargetItem>();
            Int32 total = targetItems.Count;
            Int32 i = 0;
            foreach (ItemCount targetItem in targetItems)
            {
                TargetItem newItem = NGUITools.AddChild(this.gameObject, targetItemPrefab.gameObject)
                    .GetComponent<TargetItem>();
                newItem.SetItemCount(targetItem, this.gameObject);
                newItem.SetPosition(i, total);
                this.items.Add(newItem);
                i++;
            }
        }
        else
        {
            foreach (TargetItem item in items)
            {
                item.Sync();
            }
        }
    }

    public void Animate(TargetItemsPanel target, System.Action close = null)
    {
        // close is called once, when the last item has landed
        int flying = 0;
        foreach (TargetItem targetItem in this.items)
        {
            foreach (TargetItem targetItemTarget in target.items)
            {
                if (targetItem.itemCount.ItemKind == targetItemTarget.itemCount.ItemKind &&
                    targetItem.itemCount.Color == targetItemTarget.itemCount.Color)
                {
                    // The counter rises for each match inside this loop and falls in each flight's
                    // finish callback; if nothing matches, close is never called.
                    flying++;
                    targetItem.Animate(targetItemTarget.GetGameObject(), () =>
                    {
                        flying--;
                        if (flying == 0 && close != null)
                        {
                            close();
                        }
                    });
                }
            }
        }
    }
}
