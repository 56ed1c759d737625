/*
 * Drives a garage camera that orbits a target car, switching between an intro pose, slow automatic
 * orbiting and mouse-driven orbiting. FixedUpdate picks the mode, and every mode ends in
 * DoFreeCam, which turns the yaw and pitch fields and a smoothed distance into a rotation and a
 * position around Target. A coroutine takes the camera out of its intro mode one second after it
 * starts. After that, dragging with the mouse switches to manual control and releasing returns to
 * auto orbit. Disabling the component resets this state, so the next enable starts from the intro
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraGarageManager : MonoBehaviour
{
    [SerializeField] private float _speedRotationCam = 3f;
    [SerializeField] private float _mouseSpeed = 2f;
    [SerializeField] private float _mouseScrollSpeed = 2f;
    [SerializeField] private float _bodyMinDistance = 6f;
    [SerializeField] private float _bodyMinDistanceTruck = 8f;
    [SerializeField] private float _bodyMaxDistance = 9f;

    public GameObject Target = null;

    /// <summary>
    /// Eased copy of _distanceCam. DoFreeCam moves it toward _distanceCam each step and uses it as
    /// the orbit radius once _isAutoCamActive is set.
    /// </summary>
    private float _smoothedDistanceCam = 0;
    private float _distanceCam = 0f;
    private float _rotX = 0;
    private float _rotY = 0;

    /// <summary>
    /// Set by DoFreeCam while the left button is held past the drag threshold; after the intro it
    /// decides between BodyCam and AutoCam.
    /// </summary>
    private bool _isTap = false;
    private bool _startPassed = false;
    /// <summary>
    /// Stays false until the first BodyCam step; until then the camera sits at a fixed 6 or 8 units
    /// instead of the smoothed distance.
    /// </summary>
    private bool _isAutoCamActive = false;

    /// <summary>
    /// Screen position of the last left-button press, used to tell a tap from a drag.
    /// </summary>
    private Vector3 _mouseDownPos = default;

    private float _minDistance = 0;
    private float _maxDistance = 0;
    public CamType _camType = CamType.StartCam;
    public enum CamType
    {
        BodyCam,
        AutoCam,
        StartCam
    }

    private void OnEnable()
    {
        _camType = CamType.StartCam;
    }

    private void FixedUpdate()
    {
        // Keeps yaw in 0..360 and pitch in -2..70 degrees before a mode uses them.
        if (_rotX > 360)
            _rotX -= 360;
        if (_rotX < 0)
            _rotX += 360;
        _rotY = Mathf.Clamp(_rotY, -2, 70);

        // The mode stays StartCam until the intro coroutine sets _startPassed.
        if (_startPassed)
            _camType = _isTap ? CamType.BodyCam : CamType.AutoCam;

        switch (_camType)
        {
            case CamType.BodyCam:
                _isAutoCamActive = true;
                DoFreeCam(_speedRotationCam);
                break;
            case CamType.AutoCam:
                AutoRotationCamera();
                break;
            case CamType.StartCam:
                StartCamPosition();
                break;
        }
    }

    public void GetCameraPosition(GameObject target)
    {
        Target = target;
    }

    /// <summary>
    /// Adds 0.2 degrees of yaw per fixed step, so at a 0.02 s step the car turns 10 degrees a
    /// second. Pitch is pinned to 10 for the Truck and Special classes and 5 otherwise.
    /// </summary>
    private void AutoRotationCamera()
    {
        _rotX += 0.2f;
        _rotY = PlayerData.CarInformation.CurrentCar.CarClass == CarClassEnum.Truck ||
            PlayerData.CarInformation.CurrentCar.CarClass == CarClassEnum.Special ? 10 : 5;
        DoFreeCam(_speedRotationCam);
    }

    private void OnDisable()
    {
        ResetPositionCamera();
    }

    /// <summary>
    /// Runs while the mode is StartCam; the coroutine it starts ends the intro after one second.
    /// </summary>
    private void StartCamPosition()
    {
        DoFreeCam(_speedRotationCam);
        StartCoroutine(Cr_TimePosition());
    }

    private IEnumerator Cr_TimePosition()
    {
        yield return new WaitForSeconds(1);
        _startPassed = true;
        _camType = CamType.AutoCam;
    }

    /// <summary>
    /// Radius bounds depend on car class: 6 to 9 units normally, 8 to 9 for Truck and Special. This
    /// means the initial zero _distanceCam is clamped up to 6 or 8.
    /// </summary>
    private void DoFreeCam(float speedRotation)
    {
        if (PlayerData.CarInformation.CurrentCar.CarClass != CarClassEnum.Truck &&
            PlayerData.CarInformation.CurrentCar.CarClass != CarClassEnum.Special)
        {
            _minDistance = _bodyMinDistance;
        }
        else
        {
            _minDistance = _bodyMinDistanceTruck;
        }

        _distanceCam = Mathf.Clamp(_distanceCam, _minDistance, _bodyMaxDistance);

        if (Input.GetMouseButtonDown(0) && !IsPointerOverUIObject())
        {
            _mouseDownPos = Input.mousePosition;
        }

        // While the button is down but the pointer has moved less than 7 pixels from the press,
        // the step returns early and the camera holds still. This way a tap does not nudge the
        // view or set _isTap.
        if (Input.GetMouseButton(0) && !IsPointerOverUIObject() &&
            (Vector3.Distance(_mouseDownPos, Input.mousePosition) < 7f)) { return; }

        if (_rotX > 360)
            _rotX -= 360;
        if (_rotX < 0)
            _rotX += 360;
        _rotY = Mathf.Clamp(_rotY, -2, 70);

        // Past that threshold the drag turns the camera by the mouse axes times _mouseSpeed;
        // moving the mouse up lowers pitch.
        if (Input.GetMouseButton(0) && !IsPointerOverUIObject())
        {
            _isTap = true;
            _rotX += Input.GetAxis("Mouse X") * _mouseSpeed;
            _rotY -= Input.GetAxis("Mouse Y") * _mouseSpeed;
        }
        else
        {
            _isTap = false;
        }

        // Called from FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 the factor is 0.14
        // and a radius easing from 0 toward 6 reaches 0.84 after one step.
        _smoothedDistanceCam = Mathf.Lerp(_smoothedDistanceCam, _distanceCam, 7 * Time.deltaTime);

        if (PlayerData.CarInformation.CurrentCar.CarClass != CarClassEnum.Truck &&
            PlayerData.CarInformation.CurrentCar.CarClass != CarClassEnum.Special)
        {
            // Before the intro ends the rotation is a fixed 5 degree pitch; afterwards it slerps
            // toward the yaw and pitch fields.
            transform.rotation = _startPassed ? Quaternion.Slerp(transform.rotation,
                Quaternion.Euler(_rotY, _rotX, 0), Time.deltaTime * speedRotation) :
                Quaternion.Euler(5f, 0f, 0f);

            // Offsets the camera 1 unit along its own up axis and the radius backwards from the
            // target, keeping that raised point on its view axis.
            if (Target)
                transform.position = _isAutoCamActive ? Target.transform.position + transform.rotation * new Vector3(0, 1f, -_smoothedDistanceCam) :
                    Target.transform.position + transform.rotation * new Vector3(0, 1f, -6f);
        }
        else
        {
            transform.rotation = _startPassed ? Quaternion.Slerp(transform.rotation,
                Quaternion.Euler(_rotY, _rotX, 0), Time.deltaTime * speedRotation) :
                Quaternion.Euler(10f, 0f, 0f);

            if (Target)
                transform.position = _isAutoCamActive ? Target.transform.position + transform.rotation * new Vector3(0, 1f, -_smoothedDistanceCam) :
                    Target.transform.position + transform.rotation * new Vector3(0, 1f, -8f);
        }

        // Detaches the camera so the world-space rotation and position just set are not moved by
        // any parent.
        transform.parent = null;
    }

    /// <summary>
    /// True when any EventSystem raycaster hits something under the mouse, so presses on UI do not
    /// turn the camera.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    /// <summary>
    /// Returns every field the modes read to its starting value so a re-enabled camera plays the
    /// intro again.
    /// </summary>
    private void ResetPositionCamera()
    {
        Target = null;
        _isTap = false;
        _startPassed = false;
        _isAutoCamActive = false;
        _camType = CamType.StartCam;
        _rotX = 0;
        _rotY = 0;
        _distanceCam = 0f;
        transform.rotation = Quaternion.Euler(5f, 0f, 0f);
    }
}
