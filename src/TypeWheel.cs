/*
 * Whenever this wheel model is enabled, for example by an upgrade switch, it sets the wheel's
 * radius and model to itself.
 */
using UnityEngine;

public class TypeWheel : MonoBehaviour
{
    [SerializeField] private float ValueCharacteristic;
    [SerializeField] private PartCarWheel partCarWheel;

    void OnEnable()
    {
        partCarWheel.SetRadius(ValueCharacteristic, gameObject.transform);
    }
}
