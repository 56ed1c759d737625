/*
 * Tow-line visual whose end is put on a connect point, in its place and turn, every frame, so it
 * follows that point; the end stays the view's own, so it outlives a destroyed point.
 * SetViewActive shows or hides the whole object.
 */
using UnityEngine;

public class EvacuationConnectionView : MonoBehaviour
{
    [SerializeField]
    private Transform evacuationConnectionEnd;

    private Transform endPoint;

    public void SetEndPoint(Transform parentPoint)
    {
        endPoint = parentPoint;
        LateUpdate();
    }

    private void LateUpdate()
    {
        if (endPoint)
        {
            evacuationConnectionEnd.position = endPoint.position;
            evacuationConnectionEnd.rotation = endPoint.rotation;
        }
    }

    public void SetViewActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
