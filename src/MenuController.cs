/*
 * Places the player's current car in the garage and holds menu-wide state that other scripts reach
 * through a lazily found single instance. Other screens set TypeUpgrade or TypeTuning and then ask
 * for the matching card name, which comes from inspector strings. CreateSpawnCar first drops the
 * spawn point onto the ground with a downward raycast, then builds the car the same way CreateCar
 * does. Building means instantiating the prefab under the spawn transform, storing it in
 * CarGameObject, aiming the garage camera at it, turning on both headlight beams and stopping dirt
 * particles. Neither create method removes an earlier car, so DeleteCar must run first to keep
 * only one car at the spawn point.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Written by other screens before they call GetNameCardUpgrade or GetNameCardTuning, which
    /// read it through Instance.
    /// </summary>
    [HideInInspector] public TypeUpgradeEnum TypeUpgrade;
    [HideInInspector] public TypeTuningEnum TypeTuning;
    [HideInInspector] public GameObject CarGameObject;

    [Header("Garage")] public Transform CarSpownTransform;

    [SerializeField] private LayerMask _layerMask;

    [Header("Menu Panel")] public CameraGarageManager CameraGarage;
    public Camera MainCamera;
    public CrossPromoBanner CrossPromo;

    public Assets.Scripts.MenuGui.MainGuiMenu.GUIController GuiController;

    /// <summary>
    /// Cached by Instance; Unity's overloaded null check also treats a destroyed MenuController as
    /// null, so a later read searches the scene again.
    /// </summary>
    static private MenuController _instance = null;

    [Space] [SerializeField] private string _nameCardEngine;
    [SerializeField] private string _nameCardSuspension;
    [SerializeField] private string _nameCardBuses;
    [SerializeField] private string _nameCardRacks;

    [Space] [SerializeField] private string _nameCardBumper;
    [SerializeField] private string _nameCardColor;

    /// <summary>
    /// Nothing in this class changes it, so multiplying the car's scale by it keeps the prefab's
    /// own scale.
    /// </summary>
    private float scaleFactor = 1;

    /// <summary>
    /// Searches the scene only while the cache is null and returns null when no MenuController
    /// exists.
    /// </summary>
    public static MenuController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuController>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Destroys only the object held in CarGameObject; the field keeps the destroyed reference
    /// until the next create call overwrites it.
    /// </summary>
    public void DeleteCar()
    {
        if (CarGameObject != null)
        {
            Destroy(CarGameObject);
        }
    }

    /// <summary>
    /// Reads the enum from Instance rather than from this object, which is the same object when
    /// only one MenuController exists; any enum value without a case returns an empty string.
    /// </summary>
    public string GetNameCardUpgrade()
    {
        string result = string.Empty;
        switch (Instance.TypeUpgrade)
        {
            case TypeUpgradeEnum.Engine:
                result = _nameCardEngine;
                break;
            case TypeUpgradeEnum.Suspension:
                result = _nameCardSuspension;
                break;
            case TypeUpgradeEnum.Buses:
                result = _nameCardBuses;
                break;
            case TypeUpgradeEnum.Racks:
                result = _nameCardRacks;
                break;
        }
        return result;
    }

    public string GetNameCardTuning()
    {
        string result = string.Empty;
        switch (Instance.TypeTuning)
        {
            case TypeTuningEnum.Bumper:
                result = _nameCardBumper;
                break;
            case TypeTuningEnum.Color:
                result = _nameCardColor;
                break;
        }
        return result;
    }

    /// <summary>
    /// true shows the garage camera and hides the main camera, false does the reverse, so exactly
    /// one of the two is active afterwards.
    /// </summary>
    public void OpenGarageCamera(bool isActiveGarageCamera)
    {
        CameraGarage.gameObject.SetActive(isActiveGarageCamera);
        MainCamera.gameObject.SetActive(!isActiveGarageCamera);
    }

    public void CreateCar()
    {
        var car = Instantiate(PlayerData.CarInformation.CurrentCar.PrefabCar, CarSpownTransform.position,
            CarSpownTransform.rotation);
        car.gameObject.transform.SetParent(CarSpownTransform);
        CarGameObject = car.gameObject;
        // Runs after the field is assigned so the camera is positioned on the new car.
        CameraGarage.GetCameraPosition(CarGameObject);
        // The prefab must carry both RCC_CarControllerV3 and OffroadCarController, or these calls
        // throw after the car has already been instantiated.
        car.GetComponent<RCC_CarControllerV3>().lowBeamHeadLightsOn = true;
        car.GetComponent<RCC_CarControllerV3>().highBeamHeadLightsOn = true;
        car.GetComponent<OffroadCarController>().OffPartikleDirt();
        car.transform.localScale *= scaleFactor;
    }

    public void CreateSpawnCar()
    {
        // Lifts the point one unit so the ray starts above ground even when the point already sits
        // on it; moving down by the hit distance then lands it on the surface. Example: a point at
        // y 0 on ground at y 0 is raised to 1, the ray hits at distance 1, and the point returns
        // to 0, so repeated calls do not drift.
        CarSpownTransform.position = new Vector3(CarSpownTransform.position.x,
            CarSpownTransform.position.y + 1f, CarSpownTransform.position.z);
        RaycastHit hit;
        if (!Physics.Raycast(new Ray(CarSpownTransform.position, Vector3.down), out hit, 500.0f, _layerMask))
        {
            // On a miss within 500 units on _layerMask, the point stays one unit higher than
            // before and the car spawns there.
            Debug.LogError("PPCCCCCC");
        }
        else
        {
            var moveDir =
                Vector3.down * hit.distance;
            CarSpownTransform.position += moveDir;
        }

        var car = Instantiate(PlayerData.CarInformation.CurrentCar.PrefabCar, CarSpownTransform.position,
            CarSpownTransform.rotation);
        car.gameObject.transform.SetParent(CarSpownTransform);
        CarGameObject = car.gameObject;
        CameraGarage.GetCameraPosition(CarGameObject);
        car.GetComponent<RCC_CarControllerV3>().lowBeamHeadLightsOn = true;
        car.GetComponent<RCC_CarControllerV3>().highBeamHeadLightsOn = true;
        car.GetComponent<OffroadCarController>().OffPartikleDirt();
        car.transform.localScale *= scaleFactor;
    }

    private void Start()
    {
        CrossPromoShow();
    }

    /// <summary>
    /// The cross-promo banner shows at most once while PlayerData.CrosPropmoShowed stays true.
    /// </summary>
    private void CrossPromoShow()
    {
        if (PlayerData.CrosPropmoShowed)
        {
            return;
        }

        // The flag is set before Show, so it counts as shown even if Show fails.
        PlayerData.CrosPropmoShowed = true;
        CrossPromo.Show();
    }
}
