// Stands in for Unity's engine part QualitySettings (the quality level in use; nothing is drawn, so it only keeps it).
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }
}
