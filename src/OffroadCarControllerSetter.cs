/*
 * Editor helper whose context-menu action calls ClearContainerImmediate on the transform of every
 * DirtChecker of the sibling OffroadCarController.
 */
using UnityEngine;

public class OffroadCarControllerSetter : MonoBehaviour
{
    [ContextMenu("DeleteAllWheelParticles")]
    void DeleteAllWheelParticles()
    {
        var offroadCarController = GetComponent<OffroadCarController>();
        var dirtCheckers = offroadCarController.Debug_GetAllDirtCheckers();
        foreach (var dirtChecker in dirtCheckers)
        {
            dirtChecker.transform.ClearContainerImmediate();
        }
    }
}
