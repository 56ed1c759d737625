// Stand-in for UnityEngine.Mesh and MeshFilter (Unity engine): a mesh keeps its vertices; nothing
// is drawn, so normals are not computed.
namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector3[] meshVertices = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])meshVertices.Clone(); }
            set { meshVertices = (Vector3[])value.Clone(); }
        }

        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        private Mesh ownMesh;

        public Mesh mesh
        {
            get { return ownMesh ?? (ownMesh = new Mesh()); }
            set { ownMesh = value; }
        }
    }
}
