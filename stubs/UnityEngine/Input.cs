// Stand-in for UnityEngine.Input and Touch (Unity engine): there is no input device, so no
// buttons are held and the pointer is at zero; the only touches are those of a tap the host makes.
namespace UnityEngine
{
    public static class Input
    {
        private static Touch[] current = new Touch[0];

        public static Touch[] touches { get { return current; } }

        // Stand-in only: the host puts fingers on the screen for the frames it runs (a tap), then lifts them.
        public static void SetTouches(params Touch[] fingers) { current = fingers; }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began
    }
}
