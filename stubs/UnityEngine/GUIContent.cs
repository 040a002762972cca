// Stands in for Unity's engine part GUIContent (what a GUI control shows: a text or an image).
namespace UnityEngine
{
    public class GUIContent
    {
        public string text = string.Empty;
        public Texture image;

        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
    }
}
