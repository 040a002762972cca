/*
 * Builds a row of NGUI toggles, one for each given GameObject, with previous and next arrows that
 * cycle through them. Awake hides the toggle prefab. Add clones the prefab for each non-null item,
 * attaches a UIToggledObjects so that the toggle activates its item, selects the current toggle,
 * wires the arrows and lays out the row. Prev and Next wrap around at both ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToggleList : MonoBehaviour {


    public UIToggle togglePrefab;
    public UIButton prevButton;
    public UIButton nextButton;
    public Action onFinished;


    private int current = 0;
    private List<GameObject> toggles = new List<GameObject>();

    private void Awake()
    { 
        NGUITools.SetActiveSelf(togglePrefab.gameObject, false);
    }
    private void AddButton(GameObject item)
    {
        if (item != null)
        {
            // The clone is parented under this object and then switched on, because the prefab it
            // copies was hidden in Awake.
            var new_item = NGUITools.AddChild(gameObject, togglePrefab.gameObject);
            NGUITools.SetActiveSelf(new_item, true);

            var script = new_item.AddComponent<UIToggledObjects>();
            // The toggle's only activation target is its item, and the deactivate list is left
            // empty.
            script.activate = new List<GameObject>() { item };
            script.deactivate = new List<GameObject>();

            toggles.Add(new_item);
        }
    }

    private void UpdatePositions()
    {
        // Toggles sit 38 units apart, shifted left by half the row; e.g. 4 toggles sit at -76,
        // -38, 0 and 38, with the previous arrow at -164 and the next arrow at 126.
        float all = toggles.Count;
        float widthPerButton = 38;
        float center = all / 2;

        float arrowOffsetX = 50;
        prevButton.transform.localPosition = new Vector3(- 1 * widthPerButton - center * widthPerButton - arrowOffsetX, 0, 0);

        int i = 0;
        foreach(var item in toggles)
        {
            item.transform.localPosition = new Vector3(i * widthPerButton - center * widthPerButton, 0, 0);
            i++;
        }
        nextButton.transform.localPosition = new Vector3(i * widthPerButton - center * widthPerButton + arrowOffsetX, 0, 0);
    }
    public void Add(List<GameObject> tutorials)
    {
        foreach(var item in tutorials)
        {
            AddButton(item);
        }
       
        // Selection comes before layout, so the toggle for the current index is switched on as
        // soon as the row exists.
        SetActive(current);
        EventDelegate.Set(prevButton.onClick, Prev);
        EventDelegate.Set(nextButton.onClick, Next);
        UpdatePositions();
    }

    void Prev()
    {
        current = current - 1;
        if (current < 0)
        {
            // Going back from the first toggle wraps to the last one; with no toggles this gives
            // -1, which SetActive ignores.
            current = toggles.Count - 1;
        }
        SetActive(current);
    }

    void Next()
    {
        current = current + 1;
        if (current >= toggles.Count)
        {
            current = 0;

        }
        SetActive(current);
    }
    void SetActive(int i)
    {
        // Out-of-range indices, such as 0 when no item was added, are ignored, and only the chosen
        // toggle is switched on here.
        if (i < toggles.Count && i >= 0)
        {
            var go = toggles[i];
            var toggle = go.GetComponent<UIToggle>();
            toggle.value = true;
        }
    }
}
