// Stand-in for UnityEngine.UI.BaseMeshEffect and VertexHelper (Unity UI): a mesh effect's vertex
// stream; nothing is drawn, so no mesh is built.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }

        public void Clear() { vertices.Clear(); }

        public void AddUIVertexTriangleStream(List<UIVertex> verts) { vertices.AddRange(verts); }
    }
}
