/*
 * Holds a car's type, its floor and anchor references and stored anchor offsets, plus an editor
 * helper that drops the floor under the wheels.
 */
using Assets.Scripts.Controllers;
using UnityEngine;


public class CarView : MonoBehaviour
{
    public CarTypeEnum CarType;
    public Transform FloorTransform;
    public Transform AnchorTransform;

    public Content ContentStorage;
    [SerializeField] private float _anchorPositionZ;
    [SerializeField] private float _anchorPositionY;

    public float AnchorPositionZ => _anchorPositionZ;
    public float AnchorPositionY => _anchorPositionY;

    /// <summary>
    /// Returns the offset from the anchor to the car's root, so adding it to an anchor position
    /// gives the root position the car has now relative to its anchor.
    /// </summary>
    public Vector3 DistanceDefaultAnchor()
    {
        return transform.position - AnchorTransform.position;
    }

    /// <summary>
    /// Run from the context menu. It keeps the floor's x and z and sets its y 0.2 below the bottom
    /// of the front-left wheel; for example, a wheel centre at 0.5 with radius 0.4 gives 0.5 - 0.4
    /// - 0.2 = -0.1.
    /// </summary>
    [ContextMenu("SetFloor")]
    public void SetFloor()
    {
        RCC_CarControllerV3 carController = gameObject.GetComponent<RCC_CarControllerV3>();
        FloorTransform.gameObject.transform.position = new Vector3(FloorTransform.gameObject.transform.position.x,
            carController.FrontLeftWheelCollider.gameObject.transform.position.y - carController.FrontLeftWheelCollider.wheelCollider.radius - 0.2f,
            FloorTransform.gameObject.transform.position.z);
    
    }
}
