// Stands in for Unity's engine part GUI (the immediate-mode GUI: controls by rect, in scroll views; a click that host sets answers the control under it; what is drawn each frame is kept in drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // Stand-in only: a label, button, toggle or field drawn this frame, at its place on the screen (GUI coordinates, origin top-left).
        public struct Drawn
        {
            public Rect rect;
            public string text;

            public override string ToString() { return string.Format("({0},{1} {2}x{3}) {4}", rect.x, rect.y, rect.width, rect.height, text); }
        }

        struct Space
        {
            public Vector2 offset;
            public Rect clip;
        }

        public static Color color = Color.white;
        public static Color backgroundColor = Color.white;

        // Stand-in only: what the GUI drew in the last frame, in drawing order; host prints it.
        public static List<Drawn> drawn = new List<Drawn>();

        static readonly List<Space> spaces = new List<Space>();
        static Event pending;
        static string pendingText;
        static string typedText;

        // Stand-in only: a click (button 0 left, 1 right) at point, taken by the first control under it in the coming frame.
        public static void Click(Vector2 point, int button = 0)
        {
            pending = new Event { type = EventType.MouseDown, mousePosition = point, button = button };
            pendingText = null;
        }

        // Stand-in only: a click on the text field at point that replaces its text with text, in the coming frame.
        public static void Type(Vector2 point, string text)
        {
            Click(point);
            pendingText = text;
        }

        // Before the frame's OnGUI calls: the frame's event (the click set, else a repaint) and a clean slate.
        internal static void BeginFrame()
        {
            drawn.Clear();
            spaces.Clear();
            spaces.Add(new Space { offset = Vector2.zero, clip = new Rect(0f, 0f, Screen.width, Screen.height) });
            Event.current = pending ?? new Event { type = EventType.Repaint };
            typedText = pendingText;
            pending = null;
            pendingText = null;
            GUILayout.Reset();
        }

        internal static void EndFrame()
        {
            Event.current = new Event { type = EventType.Layout };
            typedText = null;
        }

        static Space current { get { return spaces[spaces.Count - 1]; } }

        // rect in the current space (scroll view, area) as a rect on the screen.
        internal static Rect ToScreen(Rect rect)
        {
            return new Rect(rect.x + current.offset.x, rect.y + current.offset.y, rect.width, rect.height);
        }

        static Rect Intersect(Rect a, Rect b)
        {
            float xMin = Mathf.Max(a.xMin, b.xMin), yMin = Mathf.Max(a.yMin, b.yMin);
            return Rect.MinMaxRect(xMin, yMin, Mathf.Max(xMin, Mathf.Min(a.xMax, b.xMax)), Mathf.Max(yMin, Mathf.Min(a.yMax, b.yMax)));
        }

        internal static void PushSpace(Rect screenRect, Vector2 scroll)
        {
            spaces.Add(new Space { offset = screenRect.position - scroll, clip = Intersect(current.clip, screenRect) });
        }

        internal static void PopSpace()
        {
            if (spaces.Count > 1) spaces.RemoveAt(spaces.Count - 1);
        }

        // Records what a control shows (when it shows something and is not clipped away).
        static void Record(Rect rect, string text)
        {
            Rect screen = ToScreen(rect);
            if (!string.IsNullOrEmpty(text) && screen.Overlaps(current.clip)) drawn.Add(new Drawn { rect = screen, text = text });
        }

        // True once for the control under the frame's click: the click is used up.
        static bool Hit(Rect rect)
        {
            Event e = Event.current;
            if (e == null || e.type != EventType.MouseDown) return false;
            if (!current.clip.Contains(e.mousePosition) || !ToScreen(rect).Contains(e.mousePosition)) return false;
            e.Use();
            return true;
        }

        static string Text(GUIContent content)
        {
            if (content == null) return null;
            if (!string.IsNullOrEmpty(content.text)) return content.text;
            return content.image != null ? content.image.name : null;
        }

        public static void Label(Rect position, string text) { Record(position, text); }
        public static void Label(Rect position, GUIContent content) { Record(position, Text(content)); }

        public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text)); }

        public static bool Button(Rect position, GUIContent content)
        {
            string text = Text(content);
            Record(position, string.IsNullOrEmpty(text) ? null : "[" + text + "]");
            return Hit(position);
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            Record(position, (value ? "[x] " : "[ ] ") + text);
            return Hit(position) ? !value : value;
        }

        public static string TextField(Rect position, string text)
        {
            if (Hit(position) && typedText != null)
            {
                text = typedText;
                typedText = null;
            }
            Record(position, "|" + text + "|");
            return text;
        }

        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            GUIContent[] contents = new GUIContent[texts.Length];
            for (int i = 0; i < texts.Length; i++) contents[i] = new GUIContent(texts[i]);
            return SelectionGrid(position, selected, contents, xCount);
        }

        // The cells, xCount a row, share position; the one clicked becomes the selected one.
        public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount)
        {
            if (contents.Length == 0) return selected;
            int rows = (contents.Length + xCount - 1) / xCount;
            float width = position.width / xCount, height = position.height / rows;
            int result = selected;
            for (int i = 0; i < contents.Length; i++)
            {
                Rect cell = new Rect(position.x + (i % xCount) * width, position.y + (i / xCount) * height, width, height);
                string text = Text(contents[i]);
                Record(cell, (i == selected ? "[*" : "[") + text + "]");
                if (Hit(cell)) result = i;
            }
            return result;
        }

        // Controls up to EndScrollView are placed in viewRect, whose corner shows at position's, scrolled by scrollPosition.
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            PushSpace(ToScreen(position), scrollPosition + viewRect.position);
            return scrollPosition;
        }

        public static void EndScrollView() { PopSpace(); }
    }
}
