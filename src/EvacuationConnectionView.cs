/*
 * Tow-line visual whose end is reparented to a connect point with zero local offset, so it follows
 * that point. SetViewActive shows or hides the whole object.
 */
using UnityEngine;

public class EvacuationConnectionView : MonoBehaviour
{
    [SerializeField]
    private Transform evacuationConnectionEnd;

    public void SetEndPoint(Transform parentPoint)
    {
        evacuationConnectionEnd.SetParent(parentPoint);
        evacuationConnectionEnd.localPosition = Vector3.zero;
    }

    public void SetViewActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
