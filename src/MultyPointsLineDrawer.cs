/*
 * Makes a LineRenderer follow a set of transforms. Start sizes the line and a reusable position
 * buffer to the number of points. Every frame the world position of each point is copied into the
 * buffer, with the origin used for any missing point, and the buffer is pushed to the line.
 * linePoints must be set before Start, because the buffer size is fixed there.
 */
using UnityEngine;

public class MultyPointsLineDrawer : MonoBehaviour
{
    [SerializeField]
    private LineRenderer line;
    [SerializeField]
    private Transform[] linePoints;
    private Vector3[] positions;
	
    void Start()
    {
        line.positionCount = linePoints.Length;
        positions = new Vector3[line.positionCount];
    }
	void Update()
    {
        UpdateLine();
    }
    void UpdateLine()
    {
        if (line != null)
        {
            for (int i = 0; i < linePoints.Length; i++)
            {
                if(linePoints[i])
                    positions[i] = linePoints[i].position;
                else
                {
                    positions[i] = Vector3.zero;
                }
            }

            line.SetPositions(positions);
        }
    }
}
