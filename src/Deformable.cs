/*
 * Soft ground (mud, snow) whose mesh keeps the ruts of the wheels: each physics step, the vertices
 * under a Deformer sink to the bottom of its wheel, at most MaxDepth below where they started.
 * InitDeformers gathers the deformers of the scene; the car calls it once its wheels have theirs.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class Deformable : MonoBehaviour
{
    private static Deformer[] _deformers = new Deformer[0];

    [SerializeField] private float _maxDepth = 0.3f;

    private Mesh _mesh;
    private Vector3[] _startVertices;
    private Vector3[] _vertices;

    public static void InitDeformers()
    {
        _deformers = FindObjectsOfType<Deformer>();
    }

    private void Start()
    {
        _mesh = GetComponent<MeshFilter>().mesh;
        _startVertices = _mesh.vertices;
        _vertices = _mesh.vertices;
    }

    private void FixedUpdate()
    {
        bool isChanged = false;
        foreach (var deformer in _deformers)
        {
            if (deformer == null)
            {
                continue;
            }

            Vector3 wheelCenter = transform.InverseTransformPoint(deformer.transform.position);
            for (int i = 0; i < _vertices.Length; i++)
            {
                float distance = Vector2.Distance(new Vector2(_vertices[i].x, _vertices[i].z), new Vector2(wheelCenter.x, wheelCenter.z));
                if (distance >= deformer.Radius)
                {
                    continue;
                }

                float wheelBottom = wheelCenter.y - Mathf.Sqrt(deformer.Radius * deformer.Radius - distance * distance);
                float height = Mathf.Max(wheelBottom, _startVertices[i].y - _maxDepth);
                if (height < _vertices[i].y)
                {
                    _vertices[i].y = height;
                    isChanged = true;
                }
            }
        }

        if (isChanged)
        {
            _mesh.vertices = _vertices;
            _mesh.RecalculateNormals();
        }
    }
}
