// Stands in for Unity's engine part Mesh, Font, TextMesh and LensFlare (shapes, text and flares keep their values; nothing is drawn).
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];

        /// <summary>
        /// These are plain fields here, so callers share the arrays; Unity's triangles, uv and
        /// colors properties hand back and keep copies.
        /// </summary>
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public Bounds bounds;

        // Like Unity, a copy comes back and a copy is kept.
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
        public int vertexCount { get { return m_Vertices.Length; } }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
            bounds = b;
        }

        /// <summary>
        /// Does nothing here, whereas Unity rebuilds the normals from the triangles and vertices.
        /// </summary>
        public void RecalculateNormals() { }

        public void Clear() { m_Vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; bounds = new Bounds(); }
    }

    public sealed class Font : Object
    {
        public Material material;
        public int fontSize;
        public bool dynamic;
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public float characterSize = 1f;
        public float lineSpacing = 1f;
        public float offsetZ;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public Color color = Color.white;
        public bool richText = true;
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2,
        MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8
    }

    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public sealed class LensFlare : Behaviour
    {
        public float brightness = 1f;
        public float fadeSpeed = 3f;
        public Color color = Color.white;
    }
}
