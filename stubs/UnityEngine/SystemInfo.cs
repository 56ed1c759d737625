// Stand-in for UnityEngine.SystemInfo (Unity engine): the values of a mid-range Android phone.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static GraphicsDeviceType graphicsDeviceType { get { return GraphicsDeviceType.OpenGLES3; } }
        public static int systemMemorySize { get { return 3072; } }
    }
}
