// Stand-in for RCC_TruckTrailer (car physics asset, with the game's Init): a trailer hitched by
// its joint to the car or trailer in front.
using UnityEngine;

public class RCC_TruckTrailer : MonoBehaviour
{
    public void Init(Component car, Rigidbody connectedBody, bool attachedToCar)
    {
        var joint = GetComponent<Joint>();
        if (joint != null) joint.connectedBody = connectedBody;
    }
}
