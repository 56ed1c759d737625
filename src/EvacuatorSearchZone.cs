/*
 * Trigger on the tow truck that reports any non-trigger collider with an EvacuatableObject on it
 * or a parent. It passes false for the force flag to the single callback; setting a new callback
 * replaces the old one.
 */
using System;
using UnityEngine;

public class EvacuatorSearchZone : MonoBehaviour
{
    private Action<EvacuatableObject,bool> onFindConnectObjectAction;
    private void OnTriggerEnter(Collider other)
    {
        if (other.isTrigger == false)
        {
            EvacuatableObject evacuatableObject = other.GetComponentInParent<EvacuatableObject>();
            if (evacuatableObject && onFindConnectObjectAction != null)
            {
                onFindConnectObjectAction(evacuatableObject, false);
            }
        }
    }

    public void SetOnFindConnectObjectAction(Action<EvacuatableObject,bool> onFindConnectObjectAction)
    {
        this.onFindConnectObjectAction= onFindConnectObjectAction;
    }
}
