// Stand-in for RCC_Settings (car physics asset): the shared settings asset, made on first use.
using UnityEngine;

public class RCC_Settings : ScriptableObject
{
    private static RCC_Settings instance;

    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;

    public static RCC_Settings Instance
    {
        get { return instance != null ? instance : (instance = CreateInstance<RCC_Settings>()); }
    }
}
