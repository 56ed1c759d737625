/*
 * Turns this object every frame so that its forward axis points at the target transform.
 */
using UnityEngine;

public class TargetArrow : MonoBehaviour
{
    public Transform target;
    
    void Update()
    {
       transform.LookAt(target);
    }
}
