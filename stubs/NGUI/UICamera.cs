// Stands in for NGUI's UICamera, the part that turns a tap into messages to the tapped object (stand-in only: host and tests call Click).
using UnityEngine;

public static class UICamera
{
    // A tap on go: OnPress(true), OnPress(false), then OnClick, sent to every script of go, as NGUI sends them.
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
