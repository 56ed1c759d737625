/*
 * The towed-car side of the link. ConnectTo ties this car's ConfigurableJoint to the tow truck's
 * rigidbody at a fixed connected anchor. It then hides the connect hint zone and refreshes the
 * game screen's condition display and the damage viewer, and for a normal connect it also shows a
 * message and plays a sound. The private callback set by SetOnConnectAction fires before the
 * public OnConnect field.
 */
using UnityEngine;

public class EvacuatableObject : MonoBehaviour
{
    [SerializeField]
    private ZoneForConnectEvacuator zoneForConnectEvacuator;
    [SerializeField]
    private ConfigurableJoint joint;
    [SerializeField]
    private Transform pointToConnect;
    [SerializeField]
    private EvacuationConnectZone evacuationZone;
    private System.Action onConnect;

    public System.Action OnConnect;

    [SerializeField]
    private Vector3 connectedAnchor = new Vector3(0, 0.5f, -2.5f);

    /// <summary>
    /// Connected exactly while the joint has a body; the Unity object converts to false when it is
    /// null or destroyed.
    /// </summary>
    public bool IsConnected { get { return joint.connectedBody; } }

    private void Start()
    {
        if (zoneForConnectEvacuator)
            zoneForConnectEvacuator.Init(this);
    }

    public void ConnectTo(Rigidbody rb, bool isForceConnect = false)
    {
        joint.connectedBody = rb;
        // Auto-configure must be off, or Unity would recompute the connected anchor instead of
        // using the fixed offset below.
        joint.autoConfigureConnectedAnchor = false;
        // The offset is in the truck body's local space. The default places the hitch 0.5 up and
        // 2.5 back from that body.
        joint.connectedAnchor = connectedAnchor;
        if (onConnect != null)
            onConnect();
        evacuationZone.gameObject.SetActive(false);
        GameManager.Instance.GuiController.FindScreenWithCast<ScreenGame>().EvacuateDisplayConditionCar.Init();
        GetComponent<CarDamageSystem>().UpdateForInitializedViewer();
        if (!isForceConnect)
        {
            GameManager.Instance.PausePanelInformation.Show(GM.Localization.LocalizationService.Instance.GetTextByKey("message.start.evacuate"));
            Singleton<AudioController>.Instance.PlayStartEvacuateCar();
        }
        if (OnConnect != null)
            OnConnect.Invoke();
    }

    public Transform GetPointToConnect()
    {
        return pointToConnect;
    }

    public void SetOnConnectAction(System.Action onConnect)
    {
        this.onConnect = onConnect;
    }

    public Vector3 DistanceDefaultAnchor()
    {
        return joint.anchor;
    }

    public void ForceDisconnect()
    {
        // Turns auto-configure back on and frees the joint; the truck side is cleared separately
        // by Evacuator.Disconnect.
        joint.autoConfigureConnectedAnchor = true;
        joint.connectedBody = null;
    }
}
