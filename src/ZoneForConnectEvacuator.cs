/*
 * Holds the EvacuatableObject that registers itself in its Start, so other code can reach the
 * towable car through this zone.
 */
using UnityEngine;

public class ZoneForConnectEvacuator : MonoBehaviour
{
    private EvacuatableObject parentEvacuatableObject;

    public void Init(EvacuatableObject parentEvacuatableObject)
    {
        this.parentEvacuatableObject = parentEvacuatableObject;
    }

    public EvacuatableObject GetEvacuatableObject()
    {
        return parentEvacuatableObject;
    }
}
