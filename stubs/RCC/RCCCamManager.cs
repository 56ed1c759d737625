// Stand-in for RCCCamManager and RCC_CameraOrbit (car physics asset): switches the camera in turn
// between the car camera, the orbit camera and the cockpit view.
using UnityEngine;

public class RCCCamManager : MonoBehaviour
{
    private static RCCCamManager instance;

    public RCCCarCamera carCamera;
    public RCC_CameraOrbit OrbitScript;
    public int cameraChangeCount;

    public static RCCCamManager Instance
    {
        get { return instance != null ? instance : (instance = FindObjectOfType<RCCCamManager>()); }
    }

    private void Awake()
    {
        instance = this;
        if (OrbitScript == null)
        {
            OrbitScript = gameObject.AddComponent<RCC_CameraOrbit>();
            OrbitScript.enabled = false;
        }
    }

    public void ChangeCamera()
    {
        cameraChangeCount = (cameraChangeCount + 1) % 3;
        if (carCamera == null) carCamera = FindObjectOfType<RCCCarCamera>();
        if (carCamera != null) carCamera.enabled = cameraChangeCount == 0;
        OrbitScript.enabled = cameraChangeCount == 1;
    }
}

public class RCC_CameraOrbit : MonoBehaviour
{
}
