// Stands in for NGUI's NGUITools (helpers for GUI objects: children from prefabs, activation, destroying, colliders that fit widgets).
using UnityEngine;

public static class NGUITools
{
    // A copy of prefab as a child of parent, placed at the parent's origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = parent != null ? Object.Instantiate(prefab, parent.transform, false) : Object.Instantiate(prefab);
        if (parent != null)
        {
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetActiveSelf(GameObject go, bool state)
    {
        if (go != null && go.activeSelf != state) go.SetActive(state);
    }

    // Activates or deactivates every child of the object, leaving the object itself as it is.
    public static void SetActiveChildren(GameObject go, bool state)
    {
        foreach (Transform child in go.transform) child.gameObject.SetActive(state);
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    // Destroys at the end of the frame; an object leaves its parent at once.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.DestroyImmediate(obj);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }

    // Makes the object's BoxCollider cover its widget's rectangle.
    public static void UpdateWidgetCollider(GameObject go)
    {
        if (go == null) return;
        BoxCollider box = go.GetComponent<BoxCollider>();
        UIWidget widget = go.GetComponent<UIWidget>();
        if (box == null || widget == null) return;
        // The centre here is always the object's origin, whatever the widget's pivot, unlike NGUI,
        // which centres the box on the widget's drawn rectangle.
        box.center = Vector3.zero;
        box.size = new Vector3(widget.width, widget.height, 0f);
    }
}
