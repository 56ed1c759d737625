/*
 * The tow-truck side. Its search zone reports a towable car, and the first one found while not
 * connected is tied to rbForJoint, with the tow-line view attached to the car's connect point.
 * While connected, Update compares the joint body and the connect point: beyond 3 units, the
 * truck's mass is raised and falls as speed grows; back within 3, the mass is restored.
 * Disconnect, including a destroyed connect point, clears the link, restores the mass and hides
 * the tow line and the condition display.
 */
using UnityEngine;

public class Evacuator : MonoBehaviour
{
    [SerializeField]
    private EvacuatorSearchZone searchZone;
    [SerializeField]
    private Rigidbody rbForJoint;
    [SerializeField]
    private EvacuationConnectionView connectionView;
    [SerializeField]
    private Transform rbForJointTransform;
    [SerializeField]
    private Rigidbody carRigidbody;

    private RCC_CarControllerV3 carRCC;
    private EvacuatableObject evacuatableObjectInZone;
    private bool isConnected;
    private Transform pointToConnect;

    private bool isNeedExtraMass;
    private float defaultMass;
    /// <summary>
    /// Compared squared against the squared distance, so 3 units means a threshold of 9.
    /// </summary>
    private float distanceToAddMass = 3;

    private void Start()
    {
        InitZone();
        carRCC = GetComponent<RCC_CarControllerV3>();
        // Captured once at Start; every mass change is computed from this value.
        defaultMass = carRigidbody.mass;
    }

    private void InitZone()
    {
        searchZone.SetOnFindConnectObjectAction(OnFindEvacuatableObject);
    }

    private void OnFindEvacuatableObject(EvacuatableObject evacuatableObjectInZone, bool isForceConnect = false)
    {
        this.evacuatableObjectInZone = evacuatableObjectInZone;
        ConnectEvacuatableObject(isForceConnect);
    }

    [ContextMenu("Connect")]
    private void ConnectEvacuatableObject(bool isForceConnect = false)
    {
        // Ignores new cars while already towing, so a later car entering the zone only replaces
        // evacuatableObjectInZone.
        if (evacuatableObjectInZone && !isConnected)
        {
            evacuatableObjectInZone.ConnectTo(rbForJoint, isForceConnect);
            Debug.Log("Connected");
            isConnected = true;
            pointToConnect = evacuatableObjectInZone.GetPointToConnect();
            connectionView.SetEndPoint(pointToConnect);
            connectionView.SetViewActive(true);
        }
    }

    void Update()
    {
        if (isConnected)
        {
            // A destroyed connect point compares false, which ends the tow.
            if (!pointToConnect)
            {
                Disconnect();
                return;
            }
            float sqrDistance = (rbForJointTransform.position - pointToConnect.position).sqrMagnitude;
            // The same threshold is used both ways, so a distance of exactly 3 changes nothing.
            // For example, sqrDistance 10 is over 9 and starts the extra mass.
            if (!isNeedExtraMass && sqrDistance > distanceToAddMass * distanceToAddMass)
            {
                StartAddExtraMass();
            }
            else
            if (isNeedExtraMass && sqrDistance < distanceToAddMass * distanceToAddMass)
            {
                StopAddExtraMass();
            }
            if (isNeedExtraMass)
            {
                // Equals defaultMass × (3 − speed/50), never below defaultMass. With 1000 kg this
                // gives 3000 at speed 0, 2000 at speed 50 and 1000 from speed 100 on.
                carRigidbody.mass = Mathf.Max(defaultMass, defaultMass + defaultMass * 2 - defaultMass * carRCC.speed / 50);
            }
        }
    }

    private void StartAddExtraMass()
    {
        isNeedExtraMass = true;
    }

    private void StopAddExtraMass()
    {
        isNeedExtraMass = false;
        carRigidbody.mass = defaultMass;
    }

    /// <summary>
    /// Resets only the truck side; the towed car's joint is released by
    /// EvacuatableObject.ForceDisconnect.
    /// </summary>
    public void Disconnect()
    {
        pointToConnect = null;
        isConnected = false;
        StopAddExtraMass();
        connectionView.SetViewActive(false);
        GameManager.Instance.GuiController.FindScreen<ScreenGame>().GetComponent<ScreenGame>().EvacuateDisplayConditionCar.Deactivate();
    }

    /// <summary>
    /// Passes the force flag, which suppresses the message and sound, and still does nothing while
    /// already connected.
    /// </summary>
    public void ForceConnect(EvacuatableObject evacuatableObjectInZone)
    {
        OnFindEvacuatableObject(evacuatableObjectInZone, true);
    }
}
