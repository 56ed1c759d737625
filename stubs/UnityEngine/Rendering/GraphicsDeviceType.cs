// Stand-in for UnityEngine.Rendering.GraphicsDeviceType (Unity engine).
namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        OpenGLES2 = 8,
        OpenGLES3 = 11
    }
}
