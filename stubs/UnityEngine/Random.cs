// Stand-in for UnityEngine.Random (Unity engine), backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // A whole number from min up to but not including max (min when the range is empty).
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return generator.Next(min, max);
        }

        // A number from min to max, both included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static float value { get { return (float)generator.Next(0, int.MaxValue) / (int.MaxValue - 1); } }
    }
}
