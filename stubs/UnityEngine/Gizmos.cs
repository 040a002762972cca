// Stands in for Unity's engine part Gizmos (the editor's helper drawing: keeps its colour, draws nothing).
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
