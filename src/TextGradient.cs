/*
 * Turns a UI Graphic's mesh into a vertical gradient. ModifyMesh reads the triangle vertex stream,
 * and ModifyVertices finds the lowest and highest vertex Y. Each vertex is then blended from
 * bottomColor to topColor by its height, and the stream is written back. The gradient spans the
 * whole text block, not each character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextGradient : BaseMeshEffect
{
    [SerializeField] private Color32 topColor = Color.white;
    [SerializeField] private Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        var vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        ModifyVertices(vertexList);

        // The stream is a flat triangle list, so the helper is cleared and refilled with
        // AddUIVertexTriangleStream to keep the same layout.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    public void ModifyVertices(List<UIVertex> vertexList)
    {
        int count = vertexList.Count;
        if (count == 0)
        {
            return;
        }

        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;

        for (int i = 1; i < count; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }


        float textHeight = topY - bottomY;

        for (int i = 0; i < count; i++)
        {
            var uiVertex = vertexList[i];
            // Example: with the bottom at 0 and the top at 20, a vertex at y 5 gets t 0.25, a
            // quarter of the way to topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor,
                (uiVertex.position.y - bottomY) / textHeight);
            vertexList[i] = uiVertex;
        }
    }
}
