// Stands in for NGUI's UIButton (a clickable widget: OnClick runs its onClick delegates while it is enabled; its colours are kept).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.grey;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }

    // Enabled while the script and its collider (if it has one) are; turning it off turns off the collider that catches clicks.
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            else enabled = value;
        }
    }

    // Sent by UICamera.Click, as NGUI's camera sends it on a tap.
    void OnClick()
    {
        if (isEnabled && gameObject.activeInHierarchy) EventDelegate.Execute(onClick);
    }
}
