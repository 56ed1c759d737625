// Stand-in for UnityEngine.QualitySettings (Unity engine): three levels, the chosen one is kept.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int level = 2;

        public static string[] names { get { return new[] { "Low", "Medium", "High" }; } }
        public static int masterTextureLimit { get; set; }

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
    }
}
