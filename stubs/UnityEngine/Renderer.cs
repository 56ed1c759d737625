// Stand-in for UnityEngine.Renderer, MeshRenderer and LineRenderer (Unity engine): nothing is
// drawn; an enabled renderer of an active object counts as seen by the camera.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPositions(Vector3[] newPositions)
        {
            for (int i = 0; i < newPositions.Length && i < positions.Length; i++) positions[i] = newPositions[i];
        }

        public void SetWidth(float start, float end) { }
    }
}
