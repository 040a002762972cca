// Stands in for Unity's engine part GUILayout, GUILayoutOption and GUILayoutUtility (the GUI laid out automatically: controls top to bottom, side by side inside BeginHorizontal, a fixed line height).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal float width;
    }

    public static class GUILayout
    {
        // Stand-in only: the height of a line, the width of a character and the space between controls, so that rects are known.
        public const float lineHeight = 20f;
        public const float charWidth = 8f;
        public const float spacing = 4f;

        class Group
        {
            public Rect area;
            public float x;
            public float y;
            public bool horizontal;
            public float lineBottom;
        }

        static readonly List<Group> groups = new List<Group>();
        internal static Rect lastRect;

        static Group current { get { return groups[groups.Count - 1]; } }

        internal static void Reset()
        {
            groups.Clear();
            groups.Add(new Group { area = new Rect(0f, 0f, Screen.width, Screen.height) });
            lastRect = new Rect();
        }

        static float TextWidth(string text)
        {
            return (text == null ? 0 : text.Length) * charWidth + 12f;
        }

        // The next rect of the layout: the width asked, else the text's; a line or more high.
        static Rect Next(float width, float height, GUILayoutOption[] options)
        {
            foreach (GUILayoutOption option in options)
            {
                if (option.width > 0f) width = option.width;
            }
            Group g = current;
            Rect rect;
            if (g.horizontal)
            {
                rect = new Rect(g.x, g.y, width, height);
                g.x += width + spacing;
                g.lineBottom = Mathf.Max(g.lineBottom, g.y + height);
            }
            else
            {
                rect = new Rect(g.area.x, g.y, width, height);
                g.y += height + spacing;
            }
            lastRect = rect;
            return rect;
        }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }

        public static void BeginArea(Rect screenRect)
        {
            GUI.PushSpace(GUI.ToScreen(screenRect), Vector2.zero);
            groups.Add(new Group { area = new Rect(0f, 0f, screenRect.width, screenRect.height) });
        }

        public static void EndArea()
        {
            if (groups.Count > 1) groups.RemoveAt(groups.Count - 1);
            GUI.PopSpace();
        }

        // Inside a row, a row goes on from where that row is.
        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            Group g = current;
            groups.Add(new Group { area = g.area, x = g.horizontal ? g.x : g.area.x, y = g.y, horizontal = true, lineBottom = g.y });
        }

        public static void EndHorizontal()
        {
            Group row = current;
            groups.RemoveAt(groups.Count - 1);
            if (current.horizontal)
            {
                current.x = row.x;
                current.lineBottom = Mathf.Max(current.lineBottom, row.lineBottom);
            }
            else current.y = Mathf.Max(row.lineBottom, row.y + lineHeight) + spacing;
        }

        public static void FlexibleSpace() { }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Label(Next(TextWidth(text), lineHeight, options), text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Button(Next(TextWidth(text), lineHeight, options), text);
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return GUI.TextField(Next(Mathf.Max(TextWidth(text), 80f), lineHeight, options), text);
        }

        // A grid of xCount cells a row, each as wide as the widest text.
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
        {
            if (texts.Length == 0) return selected;
            float cell = 0f;
            foreach (string text in texts) cell = Mathf.Max(cell, TextWidth(text));
            int rows = (texts.Length + xCount - 1) / xCount;
            return GUI.SelectionGrid(Next(cell * xCount, rows * lineHeight, options), selected, texts, xCount);
        }
    }

    public static class GUILayoutUtility
    {
        // The rect the last layout control took.
        public static Rect GetLastRect() { return GUILayout.lastRect; }
    }
}
