// Stand-in for UnityEngine.Canvas and ICanvasRaycastFilter (Unity UI): nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
