// Stands in for Unity's engine part Input (mouse and keys as host sets them for the frame; OnMouseDown/Drag/Up sent to the collider under the mouse).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3], pressed = new bool[3], released = new bool[3];
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static GameObject hovered, mouseDownOn;

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Always 0 here, as touchSupported below is always false, whereas Unity reports the
        /// touches on the screen and whether the device supports touch.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static bool touchSupported { get { return false; } }
        public static bool multiTouchEnabled { get; set; }
        public static bool anyKey { get { return keysHeld.Count > 0 || held[0] || held[1] || held[2]; } }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || pressed[0] || pressed[1] || pressed[2]; } }

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return pressed[button]; }
        public static bool GetMouseButtonUp(int button) { return released[button]; }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        /// <summary>
        /// Gives 0 for any name here, whereas Unity returns the current value of the axis set up
        /// under that name in the input settings and throws an ArgumentException for a name that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }

        // Host: press or release a mouse button for the coming frame.
        public static void SetMouseButton(int button, bool down)
        {
            if (down && !held[button]) pressed[button] = true;
            if (!down && held[button]) released[button] = true;
            held[button] = down;
        }

        // Host: press or release a key for the coming frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && keysHeld.Add(key)) keysDown.Add(key);
            if (!down && keysHeld.Remove(key)) keysUp.Add(key);
        }

        // The nearest enabled collider under a screen point, as a ray from the camera (Camera.main when none is given) meets it.
        public static Collider ColliderAt(Vector3 screenPoint, Camera camera = null)
        {
            if (camera == null) camera = Camera.main;
            if (camera == null) return null;
            Vector3 origin = camera.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
            Vector3 direction = camera.transform.forward;
            Collider best = null;
            float bestDistance = float.MaxValue, distance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.Raycast(origin, direction, out distance) && distance < bestDistance)
                {
                    best = c;
                    bestDistance = distance;
                }
            return best;
        }

        // Once a frame, before Update: OnMouseEnter/Over/Exit, OnMouseDown, OnMouseDrag, OnMouseUp(AsButton), as Unity sends them.
        internal static void SendMouseEvents()
        {
            Collider hit = ColliderAt(mousePosition);
            GameObject over = hit != null ? hit.gameObject : null;
            if (over != hovered)
            {
                if (hovered != null) hovered.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
                if (over != null) over.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
                hovered = over;
            }
            else if (over != null) over.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
            if (pressed[0])
            {
                mouseDownOn = over;
                if (over != null) over.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            else if (held[0] && mouseDownOn != null) mouseDownOn.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
            if (released[0] && mouseDownOn != null)
            {
                GameObject target = mouseDownOn;
                mouseDownOn = null;
                target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                if (target == over) target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) pressed[i] = released[i] = false;
            keysDown.Clear();
            keysUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) held[i] = false;
            keysHeld.Clear();
            hovered = mouseDownOn = null;
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, RightCommand = 309, LeftCommand = 310,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
}
