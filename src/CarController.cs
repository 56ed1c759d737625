/*
 * Spawns and tracks the player's current car. SpawnCar creates the car prefab chosen in player
 * data and caches its view, controllers and transform. It hands the car to the camera, drops it
 * onto ground found by a downward raycast, orients it, and then initializes the winch and the
 * in-game condition and temperature displays. A coroutine holds the car still for two seconds
 * before starting the engine. ClearCar destroys the last spawned view.
 */
using System.Collections;
using UnityEngine;

public class CarController : MonoBehaviour
{
    [SerializeField] private LayerMask _layerSpawn;

    private CarView _currentCarView;
    private OffroadCarController _currentOffroadCarController;
    private RCC_CarControllerV3 _currentRccCarControllerV3;
    private Transform _currentCarTransform;

    public CarView CurrentCarView => _currentCarView;

    public Transform CurrentCarTransform
    {
        get
        {
            return _currentCarTransform;
        }
        set
        {
            _currentCarTransform = value;
        }
    }

    public RCC_CarControllerV3 CurrentRccCarControllerV3
    {
        get => _currentRccCarControllerV3;
        set => _currentRccCarControllerV3 = value;
    }

    public OffroadCarController CurrentOffroadCarController
    {
        get => _currentOffroadCarController;
        set => _currentOffroadCarController = value;
    }

    public void ClearCar()
    {
        if (_currentCarView != null)
        {
            Destroy(_currentCarView.gameObject);
        }
    }

    public void SpawnCar(Transform SpawnTransform, Transform pointToLook = null)
    {
        // The value -360 means no rotation was given, so the private overload copies the spawn
        // point's rotation.
        SpawnCar(SpawnTransform, pointToLook, -360);
    }

    /// <summary>
    /// Any yRotation other than -360 sets the car's local Y angle directly; for example, 90 gives
    /// local euler angles (0, 90, 0).
    /// </summary>
    public void SpawnCar(Transform SpawnTransform, float yRotation)
    {
        SpawnCar(SpawnTransform, null, yRotation);
    }

    private void SpawnCar(Transform SpawnTransform, Transform pointToLook, float yRotation)
    {
        GameObject carToSpawn = PlayerData.CarInformation.CurrentCar.PrefabCar;

        GameObject carGO = Instantiate(carToSpawn);

        _currentCarView = carGO.GetComponent<CarView>();

        CurrentRccCarControllerV3 = carGO.GetComponent<RCC_CarControllerV3>();
        // The engine is killed here, and BrakeAfterSpawn starts it again after the settling phase.
        CurrentRccCarControllerV3.KillEngine();

        CurrentOffroadCarController = carGO.GetComponent<OffroadCarController>();
        // The offroad controller is initialized with the RCC controller's engine torque.
        CurrentOffroadCarController.Init(CurrentRccCarControllerV3.engineTorque);

        CurrentCarTransform = carGO.transform;

        FindObjectOfType<RCCCarCamera>().playerCar = CurrentCarTransform;

        _currentCarView.SetFloor();

        _currentCarView.transform.SetParent(transform, false);
        // The car starts 100 units above the spawn point, so the floor ray begins above the
        // ground.
        _currentCarView.transform.position = SpawnTransform.position + Vector3.up * 100;

        if (_currentCarView.FloorTransform != null)
        {
            RaycastHit hit;
            // Casts down up to 500 units against the spawn layers from the car's floor point. If
            // nothing is hit, the method returns here: it skips rotation, lights, winch, UI and
            // the brake coroutine, and leaves the car raised.
            if (!Physics.Raycast(new Ray(_currentCarView.FloorTransform.position, Vector3.down), out hit, 500,
                _layerSpawn))
            {
                return;
            }

            // Moving down by the hit distance puts the floor point on the ground. For example, a
            // floor point 0.5 below the pivot over ground level with the spawn point gives 99.5,
            // so the pivot ends 0.5 above the ground.
            Vector3 yOffset = Vector3.down * hit.distance;

            _currentCarView.transform.position += yOffset;
        }
        else
        {
            // Without a floor point, the car is placed exactly at the spawn position with no
            // ground check.
            _currentCarView.transform.position = SpawnTransform.position;
        }

        // A look target overrides any angle; otherwise -360 copies the spawn rotation.
        if (!pointToLook)
        {
            if (yRotation == -360)
            {
                _currentCarView.transform.rotation = SpawnTransform.rotation;
            }
            else
            {
                _currentCarView.transform.localEulerAngles = Vector3.up * yRotation;
            }
        }
        else
        {
            _currentCarView.transform.LookAt(pointToLook);
        }

        // Headlights and dirt particles are switched off on every spawn.
        CurrentRccCarControllerV3.lowBeamHeadLightsOn = false;
        CurrentRccCarControllerV3.highBeamHeadLightsOn = false;

        CurrentOffroadCarController.OffPartikleDirt();

        // The winch and the screen's condition and temperature displays are re-initialized after
        // every car reference above has been assigned.
        Singleton<WinchLogic>.Instance.Init();

        GameManager.Instance.GuiController.FindScreen<ScreenGame>().GetComponent<ScreenGame>().DisplayConditionCar.Init();
        GameManager.Instance.GuiController.FindScreen<ScreenGame>().GetComponent<ScreenGame>().TemperatureIndicator.Init();

        StartCoroutine(BrakeAfterSpawn());

        Singleton<RGSK.SurfaceManager>.Instance.ResetNightLights();
    }

    /// <summary>
    /// For about two seconds of scaled time, zeroes the car's velocity and holds a large brake
    /// input each frame, then starts the engine and logs the position one frame later.
    /// </summary>
    private IEnumerator BrakeAfterSpawn()
    {
        float t = 0;

        while (t<2)
        {
            t += Time.deltaTime;
            // The view check covers the car being destroyed by ClearCar during the wait.
            if (_currentCarView)
            {
                _currentCarView.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            CurrentRccCarControllerV3.brakeInput = 10000;
            yield return null;
        }

        t = 0;

        CurrentRccCarControllerV3.StartEngine();
        yield return null;
        if (_currentCarView)
        {
            Debug.Log(_currentCarView.transform.position);
        }
    }
}
