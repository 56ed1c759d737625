// Stand-in for RCC_TruckTrailer (car physics asset, with the game's Init): a trailer hitched by
// its joint to the car or trailer in front.
using UnityEngine;

public class RCC_TruckTrailer : MonoBehaviour
{
    public Component car;
    public Rigidbody connectedBody;
    public bool attachedToCar;

    public void Init(Component car, Rigidbody connectedBody, bool attachedToCar)
    {
        this.car = car;
        this.connectedBody = connectedBody;
        this.attachedToCar = attachedToCar;
        var joint = GetComponent<Joint>();
        if (joint != null) joint.connectedBody = connectedBody;
    }
}
