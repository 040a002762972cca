/*
 * Displays one level goal as a counter badge: an icon sprite, a count label, and a background that
 * appears once the count reaches zero. SetItemCount binds an ItemCount, remembers its starting
 * count and runs Sync. Sync reads the live count, plays a pulse or rotation when the count falls
 * or rises, and rewrites the label. An item without an icon instead spawns one child from
 * targetItemPrefab, fed by GetVirtualItemCount, and forwards later syncs to it. SetPosition lays
 * items out in a row, and Animate flies the item to another object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TargetItem : MonoBehaviour
{
    public Color colorMany = new Color(0.2f, 0.12f, 0.09f);
    public Color colorZero = Color.white;

    /// <summary>
    /// -1 means no count has been seen yet; CheckCount copies newCount here after comparing the
    /// two.
    /// </summary>
    internal Int32 currentCount = -1;
    internal Int32 newCount = -1;
    internal TargetItem targetItemPrefab;
    /// <summary>
    /// Spacing used by SetPosition, which changes this field itself before placing the item.
    /// </summary>
    public Int32 size = 120;
    public Boolean makePixelPerfect = true;

    internal List<TargetItem> items;
    internal ItemCount virtualItemCount;
    public UILabel count;
    public UISprite background;
    public UISprite icon;
    internal ItemCount itemCount;
    private GameObject panel;
    /// <summary>
    /// Starting count taken in SetItemCount; with simpleData off, SyncLabels raises it if the live
    /// count ever goes above it.
    /// </summary>
    internal Int32 totalCount;
    public TweenRotation rotationOnSuccess;
    internal LevelConfigAbstract currentLevel;
    internal LevelConfig currentLevelCod;

    public Boolean simpleData = true;

    public void SetTargetItemPrefab(TargetItem newTargetItemPrefab)
    {
        this.targetItemPrefab = newTargetItemPrefab;
    }

    public void SetItemCount(ItemCount newitemCount, GameObject newPanel)

    {
        this.itemCount = newitemCount;
        this.totalCount = newitemCount.Count;

        this.panel = newPanel;

        SetSprite(GameLogic.GetSprite(itemCount.ItemKind, itemCount.Color));
        Sync();

    }


    /// <summary>
    /// The collected animation needs a real previous value, so the first sync (currentCount -1)
    /// never plays it. Any rise pulses the icon, and that includes a first sync with a count of
    /// zero or more.
    /// </summary>
    public void CheckCount()
    {
        if (this.newCount < this.currentCount && this.currentCount != -1)
        {
            CollectedAnimation();
        }

        if (this.newCount > this.currentCount)
        {
            UnCollectedAnimation();
        }

        this.currentCount = this.newCount;
    }

    public void SyncBackgroundIcon()
    {
        if (background != null)
        {
            if (this.currentCount <= 0)
            {
                NGUITools.SetActive(background.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(background.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Order matters: CheckCount must update currentCount before the background and labels read it.
    /// </summary>
    public virtual void Sync()
    {
        SetNewCount();
        CheckCount();
        SyncBackgroundIcon();
        if (this.icon == null)
        {
            SyncAdditionalTargetCandy();
        }

        SyncLabels();
    }

    public virtual void SetNewCount()
    {
        this.newCount = itemCount.Count;
    }

    public virtual void SyncLabels()
    {
        if (count != null)
        {
            if (!simpleData && itemCount != null)
            {
                totalCount = Math.Max(totalCount, itemCount.Count);
            }

            if (currentCount <= 0)
            {
                if (simpleData)
                {
                    count.text = "0";
                }
                else
                {
                    // Example: with totalCount 10, currentCount 3 gives "7/10" and a count of 0
                    // gives "10/10".
                    count.text = Math.Max(totalCount - currentCount, 0) + "/" + totalCount;
                }

                count.color = colorZero;
            }
            else
            {
                if (simpleData)
                {
                    count.text = currentCount.ToString();
                }
                else
                {
                    count.text = Math.Max(totalCount - currentCount, 0) + "/" + totalCount;
                }

                count.color = colorMany;
            }
        }
    }

    public void SetPosition(Int32 i, Int32 total)
    {
        if (total == 2)
        {
            size += 30;
        }
        if (total > 3)
        {
            size -= 20;
        }
        // Centers the row on x = 0. With three items and size 120, i = 0, 1 and 2 land at -120, 0
        // and 120. With two items, size becomes 150 and they land at -75 and 75.
        this.transform.localPosition = new Vector3(size * i - (total - 1) / 2f * size, 0, 0);
        if (total >= 4)
        {
            // Shrinks the parent panel for rows of four or more: five items give a scale of 0.8
            // and, with size 100, positions from -200 to 200.
            float factor = 4f / total;
            this.panel.transform.localScale = Vector3.one * factor;
        }
    }

    public void CollectedAnimation()
    {
        if (rotationOnSuccess != null)
        {
            rotationOnSuccess.ResetToBeginning();
            rotationOnSuccess.PlayForward();
            rotationOnSuccess.enabled = true;
        }

        AnimateIcon();
    }

    public void UnCollectedAnimation()
    {
        AnimateIcon();
    }

    private void AnimateIcon()
    {
        if (GetGameObject() != null)
            UIUtils.AnimateGhost(GetGameObject(), 2, .5f);
    }

    /// <summary>
    /// Subclasses supply the count for the spawned child; this base version logs an error and
    /// returns null.
    /// </summary>
    public virtual ItemCount GetVirtualItemCount()
    {
        Debug.LogError("No virtual overriding function found!");
        return null;
    }

    internal void SyncAdditionalTargetCandy()
    {
        if (targetItemPrefab == null)
        {
            Debug.LogError("No Prefab found for SyncAdditionalTargetCandy!:", gameObject);
            return;
        }

        // The first call builds the single child and centers it (index 0 of 1 gives x = 0); later
        // calls only resync it.
        if (items == null)
        {
            items = new List<TargetItem>();
            TargetItem newItem = NGUITools.AddChild(this.gameObject, targetItemPrefab.gameObject)
                .GetComponent<TargetItem>();

            newItem.SetItemCount(GetVirtualItemCount(), this.gameObject);
            newItem.SetPosition(0, 1);
            items.Add(newItem);
        }
        else
        {
            foreach (TargetItem item in items)
            {
                item.Sync();
            }
        }
    }

    public void Animate(GameObject target, Action action = null)
    {
        // Unity's overloaded equality makes this true once the component has been destroyed.
        if (this == null)
        {
            return;
        }

        // Each flight gets a duration of 0.4 to 0.7 seconds and a start delay of up to 0.05
        // seconds.
        float duration = 0.5f + UnityEngine.Random.Range(-0.1f, 0.2f);
        float delay = UnityEngine.Random.Range(0f, 0.05f);
        GameObject from = gameObject;
        GameObject star = gameObject;
        Vector3 to = target.transform.position;
        Vector3 fromPosition = from.transform.position;

        TweenRoundedFly track = TweenRoundedFly.Begin(star, duration, to, true);
        track.delay = delay;
        track.from = fromPosition;
        track.ignoreTimeScale = true;
        // The curve side follows local x: an item at x = 360 gets -1.5, and one at -360 gets 1.5.
        track.side = -(from.transform.localPosition.x / 360) * 1.5f;
        EventDelegate.Set(track.onFinished, () =>
        {
            // The flying object is this item itself, so it is hidden on arrival, then the target
            // pulses and the callback runs.
            NGUITools.SetActive(star, false);
            UIUtils.AnimateGhost(target, 2, .5f);
            if (action != null)
                action();
        });
    }

    public void SetLevel(LevelConfigAbstract newCurrentLevel)
    {
        currentLevel = newCurrentLevel;
        currentLevelCod = newCurrentLevel as LevelConfig;
    }

    /// <summary>
    /// Chooses what to animate: the icon, else the first spawned child's object (found
    /// recursively), else this object.
    /// </summary>
    internal GameObject GetGameObject()
    {
        if (icon != null)
            return icon.gameObject;
        if (items != null)
        {
            return items[0].GetGameObject();
        }

        return this.gameObject;
    }

    public void SetSprite(String spriteName)
    {
        if (icon != null)
        {
            icon.spriteName = spriteName;
            if (makePixelPerfect)
            {
                icon.MakePixelPerfect();
            }
        }
    }
}
