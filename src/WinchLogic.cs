/*
 * Winch that pulls the player's car toward a tapped tree. Init caches the car's PlayerWinch point,
 * body and controller, and hooks press and release on the drag button. CanAttach(true) arms
 * tapping after a delay, and Update raycasts each touch against inputMask and attaches on a hit.
 * FixedUpdate pulls the car while the button is held. The rope is redrawn every frame as a
 * two-point line, and moving beyond 70 units, or closer than 2 while pulling, detaches it and
 * fires the stop button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(LineRenderer))]
public class WinchLogic : Singleton<WinchLogic>
{
    public float dragForce;
    public Button dragButton;
    public Button stopButton;
    public LayerMask inputMask;
    public LayerMask groundMask;

    private RaycastHit _hit;
    private Ray _ray;
    private Transform _playerWinchPoint;
    private LineRenderer _lineRenderer;
    private Vector3[] _positions;
    private bool _attached;
    private bool _updateDrag;
    private bool _canAttach;
    private Rigidbody _playerBody;
    private EventTrigger _eventTrigger;
    private RCC_CarControllerV3 _rcc;

    public float TESTFLoat = 1;
    public ForceMode TESTFORSEMODE = ForceMode.Acceleration;

    /// <summary>
    /// Invoked only on a tap attach, not when AttachWinch(GameObject) is called.
    /// </summary>
    public Action AttackTreeAction;

    /// <summary>
    /// Caches the first WinchLogic found in the scene in this class's own static field.
    /// </summary>
    public static WinchLogic instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WinchLogic>();
            }
            return _instance;
        }
    }

    public bool Attached
    {
        get { return _attached; }
    }


    public void Init()
    {
        _playerWinchPoint = GameManager.Instance.CarController.CurrentCarTransform.Find("PlayerWinch");
        _playerBody = GameManager.Instance.CarController.CurrentCarTransform.gameObject.GetComponent<Rigidbody>();
        _rcc = GameManager.Instance.CarController.CurrentRccCarControllerV3;
        _lineRenderer = GetComponent<LineRenderer>();
        _attached = false;
        _updateDrag = false;
        _eventTrigger = dragButton.GetComponent<EventTrigger>();
        dragForce = _playerBody.mass * 12;

        if (_playerWinchPoint == null)
        {
            Debug.LogError("WINCH ERROR");
            // Destroy(this) removes only this component, and returning leaves _positions unset and
            // no drag handlers added.
            Destroy(this);
            return;
        }        

        _positions = new[] { _playerWinchPoint.position, _playerWinchPoint.position };
        DrawWinch();
        DragButtonLogic();
    }

    void DrawWinch()
    {
        _positions[0] = _playerWinchPoint.position;

        // When detached, both ends sit at the winch point, so the line has zero length.
        if (_attached)
        {
            _positions[1] = _hit.point;
        }
        else
        {
            _positions[1] = _playerWinchPoint.position;
        }

        _lineRenderer.SetPositions(_positions);
        _lineRenderer.SetWidth(0.1f, 0.1f);
    }

    private void Update()
    {
        // Before Init there is no car, so neither touches nor the rope are processed.
        if (_rcc == null)
        {
            return;
        }
        
        if (_canAttach)
        {
            foreach (Touch touch in Input.touches)
            {
                _ray = Camera.main.ScreenPointToRay(touch.position);
                
                
                
                if (PlayerData.IsNeedDebugFunsctions)
                    Debug.DrawRay(_ray.origin, _ray.direction * 70, Color.yellow, 4f);

                // The 70-unit reach matches the distance at which the winch later detaches.
                if (Physics.Raycast(_ray, out _hit, 70f, inputMask))
                {
                    AttachWinch();
                    if (AttackTreeAction != null)
                    {
                        AttackTreeAction();
                    }

                    Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition3_Winch);                    
                    break;
                }
            }
        }
        DrawWinch();
    }

    void AttachWinch()
    {
        Debug.Log("The Winch's been attached to " + _hit.transform.gameObject.name);
        // Example: a hit 5 units up a tree with ground 5 below finds no ground within 3, so the
        // point drops to 2.5 units up. A hit 2 units above ground is kept.
        if (!Physics.Raycast(_hit.point, -Vector3.up, 3f, groundMask))
        {
            _hit.point -= Vector3.up*2.5f; //Magic correction
            Debug.Log("Correction");
        }

        _attached = true;
        _canAttach = false;

        Singleton<AchievementsController>.Instance.Increment(StatisticValues.UseWinch, 1);
    }

    public void AttachWinch(GameObject target)
    {
        // The ray starts 2 units behind the object along world Z and points along +Z. The first
        // collider it meets within 500 units becomes the anchor.
        _ray = new Ray(target.transform.position + (Vector3.forward * -2), (target.transform.position + (Vector3.forward * 2)) - target.transform.position);
        Physics.Raycast(_ray, out _hit, 500f);

        AttachWinch();
    }

    void FixedUpdate()
    {
		
        if (_updateDrag && _attached)
        {
            float dist = Vector3.Distance(_playerWinchPoint.position, _hit.point);
	
            // While pulling, being for example 1.5 units from the anchor ends the pull, so the car
            // stops short of it.
            if (dist > 70f || dist < 2)
            {
                InvokeStopButton();
                return;
            }

            Vector3 dir = (_hit.point - _playerWinchPoint.position).normalized;

            // Velocity is overwritten every physics step, so while the button is held the car
            // heads toward the anchor at 0.8 units per second before the added force, which acts
            // at the anchor point.
            _playerBody.velocity = dir * 0.8f;

            _playerBody.AddForceAtPosition(dir * TESTFLoat, _hit.point, TESTFORSEMODE);
            
            Singleton<AudioController>.Instance.PlayWinch();
        }
        else
        {
            Singleton<AudioController>.Instance.StopWinch();
        }

        // Even when not pulling, driving more than 70 units away detaches the winch.
        if (_attached)
        {
            float dist = Vector3.Distance(_playerWinchPoint.position, _hit.point);
	
            if (dist > 70f)
            {
                InvokeStopButton();
                return;
            }
        }
    }

    public void DragButtonLogic()
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        // Press and release only toggle _updateDrag. Each further Init adds another identical pair
        // of entries.
        entry.callback.AddListener(delegate (BaseEventData data) { _updateDrag = true; });
        _eventTrigger.triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener(delegate (BaseEventData data) { _updateDrag = false; });
        _eventTrigger.triggers.Add(entry);
    }

    public void InvokeStopButton()
    {
        StopDragging();
        // Invoking onClick runs the stop button's listeners as if it were pressed. StopDragging
        // has also cleared _canAttach, so a fresh tap needs CanAttach(true).
        stopButton.onClick.Invoke();
    }

    public void StopDragging()
    {
        _updateDrag = false;
        _attached = false;
        _canAttach = false;
    }

    public void CanAttach(bool attach)
    {
        if (attach)
        {
            // Invoke runs on scaled time, so the 0.3 s delay does not elapse while timeScale is 0.
            Invoke("CanAttachTrue", 0.3f);
        }
        else
        {
            CancelInvoke();
            _canAttach = false;
        }
    }

    void CanAttachTrue()
    {
        _canAttach = true;
    }

    private static WinchLogic _instance = null;
}
