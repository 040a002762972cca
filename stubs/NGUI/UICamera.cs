// Stands in for NGUI's UICamera, the part that turns a tap into messages to the tapped object (stand-in only: host and tests call Click).
using UnityEngine;

public static class UICamera
{
    public delegate void VoidDelegate(GameObject go);

    // Told of every click, before the clicked object hears of it
    public static VoidDelegate onClick;

    // A tap on go: OnPress(true), OnPress(false), then OnClick, sent to every script of go, as NGUI sends them.
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (onClick != null) onClick(go);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
