/*
 * Moves the car controller's wheel colliders onto this suspension model's wheel anchor objects
 * when the upgrade system calls Init.
 */
using UnityEngine;

public class PartCarSuspension : PartCar
{
    [SerializeField] private GameObject CentreMass;
    public GameObject FL, FR, RL, RR;
    public GameObject[] ExtraWheel;
    
    
    [ContextMenu("Test")]
    public void SetSuspensionWheel()
    {
        rccCarControllerV3.FrontLeftWheelCollider.gameObject.transform.position =
            FL.transform.position;

        rccCarControllerV3.FrontRightWheelCollider.gameObject.transform.position =
            FR.transform.position;

        rccCarControllerV3.RearLeftWheelCollider.gameObject.transform.position =
            RL.transform.position;


        rccCarControllerV3.RearRightWheelCollider.gameObject.transform.position =
            RR.transform.position;

        // Extra rear colliders pair with ExtraWheel by index, so ExtraWheel needs at least as many
        // entries as there are extra colliders.
        for (int i = 0; i < rccCarControllerV3.ExtraRearWheelsCollider.Length; i++)
        {
            rccCarControllerV3.ExtraRearWheelsCollider[i].gameObject.transform.position =
                ExtraWheel[i].transform.position;
        }
    }

    private void OnEnable()
    {
    }

    public void Init()
    {
        // The controller is looked up here when Awake has not filled it yet.
        if (rccCarControllerV3 == null)
            rccCarControllerV3 = GetComponentInParent<RCC_CarControllerV3>();
        SetSuspensionWheel();
    }
}
