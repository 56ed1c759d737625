/*
 * Empty marker component; SetActiveLights in OffroadCarController turns every child object that
 * carries it on or off.
 */
using UnityEngine;

public class LightCastom : MonoBehaviour
{

}
