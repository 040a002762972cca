// Stands in for NGUI's UIToggledObjects (shows the objects of activate and hides those of deactivate while its toggle is on, and the other way round).
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void Toggle()
    {
        if (!enabled) return;
        bool on = GetComponent<UIToggle>().value;
        foreach (GameObject go in activate) NGUITools.SetActive(go, on);
        foreach (GameObject go in deactivate) NGUITools.SetActive(go, !on);
    }
}
