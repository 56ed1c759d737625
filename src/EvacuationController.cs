/*
 * Tracks the car being towed and keeps it behind the current tow truck. On connect it stores the
 * towed car's yaw; each frame, if the truck's yaw has dropped more than 90 degrees below it, it
 * moves the towed car behind the truck, disconnects and force-connects again.
 * ReconnectEvacuationToCar moves the towed car to the hitch offset behind the truck and copies its
 * rotation. SetEvacuationObject must run before the force and update paths have anything to act
 * on.
 */
using System;
using UnityEngine;
public class EvacuationController : MonoBehaviour
{
    private EvacuatableObject currentEvacuatedObject;
    private float angleAtConnect;

    public void SetEvacuationObject(EvacuatableObject currentEvacuatedObject)
    {
        this.currentEvacuatedObject = currentEvacuatedObject;
        // Plain assignment replaces any other handler on the public OnConnect field.
        currentEvacuatedObject.OnConnect = OnConnect;
    }

    private void OnConnect()
    {
        angleAtConnect = currentEvacuatedObject.transform.eulerAngles.y;
    }

    public void ReconnectEvacuationToCar()
    {
        CarView currentCarView = GameManager.Instance.CarController.CurrentCarView;
        if (currentEvacuatedObject && currentEvacuatedObject.IsConnected)
        {
            Vector3 parentAnchor = currentCarView.DistanceDefaultAnchor();
            // World-space vector from the towed object's joint anchor, placed through the truck's
            // transform, back to the truck position.
            Vector3 childAnchor = currentCarView.transform.position - currentCarView.transform.TransformPoint(currentEvacuatedObject.DistanceDefaultAnchor());
            Debug.LogFormat("car {0} evacuated {1}", parentAnchor, childAnchor);
            // With the truck at (0,0,10) unrotated, parentAnchor (0,0,-2) and towed anchor
            // (0,0,3), childAnchor is (0,0,-3) and the spawn point is (0,0,9).
            Vector3 spawnPos = currentCarView.transform.position - parentAnchor + childAnchor;
            currentEvacuatedObject.transform.position = spawnPos;
            currentEvacuatedObject.transform.rotation = currentCarView.transform.rotation;
        }
    }

    /// <summary>
    /// Adds the absolute z anchor distances and shifts the parent that far along world forward and
    /// 2 units up. For example, z -2 and 3 from (0,0,0) give (0,2,5).
    /// </summary>
    private static Vector3 GetSpawnPositionEvacuation(Vector3 parent, Vector3 distanceAnchorParent, Vector3 distanceAnchorChild)
    {
        float magnitude = Math.Abs(distanceAnchorParent.z) + Math.Abs(distanceAnchorChild.z);
        Debug.Log(magnitude);
        return parent + Vector3.forward * magnitude + Vector3.up * 2;
    }

    public void ForceConnect()
    {
        CarView currentCarView = GameManager.Instance.CarController.CurrentCarView;
        if (currentCarView)
            currentCarView.GetComponent<Evacuator>().ForceConnect(currentEvacuatedObject);
    }
    
    public void ForceDisconnect()
    {
        CarView currentCarView = GameManager.Instance.CarController.CurrentCarView;
        if (currentCarView)
        {
            currentCarView.GetComponent<Evacuator>().Disconnect();
            currentEvacuatedObject.ForceDisconnect();
        }
    }

    private void Update()
    {
        CarView currentCarView = GameManager.Instance.CarController.CurrentCarView;
        if (currentCarView && currentEvacuatedObject && currentEvacuatedObject.IsConnected)
        {
            float currentAngle = currentCarView.transform.eulerAngles.y;
            // The difference is wrapped into [-180,180), so a drop across 0/360 counts as well. For
            // example, 120 then 20 gives 100 and triggers, and so does 30 then 290; 10 then 350
            // gives 20 and does not.
            if (Mathf.Repeat(angleAtConnect + 180 - currentAngle, 360) - 180 > 90)
            {
                ForceReconnect();
            }
        }
    }

    private void ForceReconnect()
    {
        // The reconnect is a forced one, so it skips the start message and sound. The towed car is
        // first put behind the truck in its heading, so the angle taken on connect is the truck's.
        ReconnectEvacuationToCar();
        ForceDisconnect();
        ForceConnect();
    }

    public EvacuatableObject GetEvacuatableObject()
    {
        return currentEvacuatedObject;
    }
}
