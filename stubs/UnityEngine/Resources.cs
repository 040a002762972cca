// Stands in for Unity's engine part Resources and TextAsset: the game's files under Resources/, which the build copies beside the program, loaded as text assets.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // The assets of the folder path under Resources, named after their files; only text assets are kept here.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Application.dataPath, "Resources", path);
            // Any T but TextAsset gives an empty array in this stub; Unity's LoadAll loads assets
            // of other types too.
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).Select(file => (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
        }
    }
}
