/*
 * Per-wheel component that pushes the car around while its wheel is in dirt and drives the wheel's
 * mud particle effect. Init must be called with the car controller first. It resolves the wheel
 * collider from wheelPlaceType, builds one inactive particle instance per configured tide type and
 * registers itself with the wheel. DirtPhysics applies impulses to the car body: either a random
 * wobble re-rolled at short intervals, or a constant push set from outside. SmokeWeedEveryday
 * switches and tunes the particle system from speed, throttle, dirt and rain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RGSK;
using UnityEngine;

public class DirtChecker : MonoBehaviour
{
    ParticleSystem _particle;

    [SerializeField] WheelPlaceType wheelPlaceType;

    /// <summary>
    /// Default applies forces two units behind the car's origin; Separate uses
    /// separatedPointForApplyPhysics as an offset in the car's local space.
    /// </summary>
    [SerializeField] DirtWheelPhysicsType physicsType;
    [SerializeField] Vector3 separatedPointForApplyPhysics;

    [Header("Info")]
    public bool lowGear;
    public bool inDirt;
    public OffroadCarController.TideType CurrentTideType;
    [SerializeField] List<WheelParticle> particles = new List<WheelParticle>();

    RCC_WheelCollider wheel;
    RCC_CarControllerV3 m_rcc;
    Transform carTransform;
    Rigidbody carRB;

    public float TideForce = 1f;
    /// <summary>
    /// Random-wobble timing: curDirtForceTime counts up to curRandomForceTime, which is re-rolled
    /// between 0.25 and 0.75 seconds.
    /// </summary>
    float minDirtForceTime = 0.25f,
        maxDirtForceTime = 0.75f,
        curDirtForceTime,
        curRandomForceTime = 1;
    Vector3 randomMoveVector;
    Vector3 endRandomMoveVector;

    float minForce = 20,
        maxForce = 25,
        curForce = 25;

    /// <summary>
    /// When set, DirtPhysics applies oneDirectionForce on every call instead of the random wobble,
    /// with no throttle or grounding check.
    /// </summary>
    public bool isOneDirectionForce;
    [HideInInspector] public Vector3 oneDirectionForce;

    bool isInRain;

    public void Init(RCC_CarControllerV3 rcc)
    {
        m_rcc = rcc;
        carTransform = rcc.transform;
        carRB = rcc.GetComponent<Rigidbody>();
        SetWheel();
        CurrentTideType = OffroadCarController.TideType.None;
        inDirt = false;

        SetAllParticles();

        wheel.SetDirtChecker(this);
        gameObject.AddComponent<Deformer>();
    }

    void SetAllParticles()
    {
        DirtParticlesConfig dirtParticlesConfig = Resources.Load<DirtParticlesConfig>("DirtParticlesConfig");
        particles.Clear();
        foreach (WheelParticle wp in dirtParticlesConfig.particles)
        {
            ParticleSystem ps = Instantiate(wp.particle, transform);
            Transform t = ps.transform;
            t.localPosition = Vector3.zero;
            // Left wheels turn their emitters 190 degrees about Y and right wheels 170, so both
            // spray backward, angled in mirror image.
            int side = (wheelPlaceType == WheelPlaceType.FL || wheelPlaceType == WheelPlaceType.RL) ? 1 : -1;
            t.localEulerAngles = Vector3.up * 180 + Vector3.up * side * 10;


            particles.Add(new WheelParticle
            {
                particle = ps,
                type = wp.type
            });
        }

        // Every emitter starts hidden; SetTideType picks which one SmokeWeedEveryday will show.
        foreach (WheelParticle wp in particles)
        {
            wp.particle.gameObject.SetActive(false);
        }
    }

    public void SetWheel()
    {
        switch (wheelPlaceType)
        {
            case WheelPlaceType.FL:
                wheel = m_rcc.FrontLeftWheelCollider.GetComponent<RCC_WheelCollider>();
                break;
            case WheelPlaceType.FR:
                wheel = m_rcc.FrontRightWheelCollider.GetComponent<RCC_WheelCollider>();
                break;
            case WheelPlaceType.RL:
                wheel = m_rcc.RearLeftWheelCollider.GetComponent<RCC_WheelCollider>();
                break;
            case WheelPlaceType.RR:
                wheel = m_rcc.RearRightWheelCollider.GetComponent<RCC_WheelCollider>();
                break;
        }
    }

    #region Tides
    public void DirtLogics()
    {
    }

    void ApplyFrictionToWheel(float forwardFriction, float sidewaysFriction)
    {
        wheel.forwardFrictionCurve.stiffness = forwardFriction * SurfaceManager.Instance.currentPhysicsCoef;
        wheel.sidewaysFrictionCurve.stiffness = sidewaysFriction * SurfaceManager.Instance.currentPhysicsCoef;
    }

    /// <summary>
    /// Each call advances the timer by Time.fixedDeltaTime, so each call counts as one physics
    /// step.
    /// </summary>
    public void DirtPhysics()
    {
        if (inDirt)
        {
            if (!isOneDirectionForce)
            {
                curDirtForceTime += Time.fixedDeltaTime;

                // On entering dirt this fires at once, because the out-of-dirt branch keeps the
                // timer at its threshold.
                if (curDirtForceTime >= curRandomForceTime)
                {
                    curRandomForceTime = UnityEngine.Random.Range(minDirtForceTime, maxDirtForceTime);

                    curDirtForceTime = 0;

                    randomMoveVector.y = 0;
                    randomMoveVector.x = UnityEngine.Random.Range(-1.25f, 1.25f);
                    // The backward push grows with speed. With direction 1 and speed 12, speedCoef
                    // is -1.2 and z is drawn from -1.2 to 0. At speed 5 or below, z is 0 and only
                    // the sideways wobble remains.
                    float speedCoef = m_rcc.direction * -0.6f;
                    speedCoef = (m_rcc.speed > 10) ? speedCoef * 2 : speedCoef;
                    speedCoef = (m_rcc.speed > 5) ? speedCoef : speedCoef * 0;
                    randomMoveVector.z = UnityEngine.Random.Range(speedCoef, 0f);
                    // Low gear halves the vector while other gears quarter it, so low gear wobbles
                    // twice as hard.
                    randomMoveVector *= (lowGear) ? 0.5f : 0.25f;

                    curForce = UnityEngine.Random.Range(minForce, maxForce);
                }

                if (m_rcc.gasInput > 0.1f)
                {
                    Vector3 pointToApplyPhysics;
                    GetPointToApplyPhysics(out pointToApplyPhysics);

                    // The local vector is turned into world space and flattened so the push stays
                    // horizontal.
                    endRandomMoveVector = carTransform.TransformVector(randomMoveVector);
                    endRandomMoveVector.y = 0;

                    if (wheel.wheelCollider.isGrounded)
                    {
                        // Example: a vector length of 0.5, force 20, mass 1000 and TideForce 1
                        // give a magnitude of 0.5 × 20 × 1000 × 0.005 = 50.
                        carRB.AddForceAtPosition(endRandomMoveVector * curForce * carRB.mass * 0.005f * TideForce, pointToApplyPhysics, ForceMode.VelocityChange);

                        if (PlayerData.IsNeedDebugFunsctions)
                            Debug.DrawRay(pointToApplyPhysics, endRandomMoveVector * curForce * carRB.mass * 0.005f * TideForce, Color.yellow, 0.5f);
                    }
                }
            }
            else
            {
                Vector3 pointToApplyPhysics;
                GetPointToApplyPhysics(out pointToApplyPhysics);
                // The one-direction push always uses the minimum force and a smaller factor of
                // 0.0015.
                curForce = minForce;
                carRB.AddForceAtPosition(oneDirectionForce * curForce * carRB.mass * 0.0015f * TideForce, pointToApplyPhysics, ForceMode.VelocityChange);

                if (PlayerData.IsNeedDebugFunsctions)
                    Debug.DrawRay(pointToApplyPhysics, oneDirectionForce * curForce * carRB.mass * 0.0015f * TideForce, Color.yellow, 0.5f);
            }
        }
        else
        {
            curDirtForceTime = curRandomForceTime;
        }
    }

    private void GetPointToApplyPhysics(out Vector3 pointToApplyPhysics)
    {
        switch (physicsType)
        {
            case DirtWheelPhysicsType.Default:
            default:
                pointToApplyPhysics = carTransform.position - carTransform.forward * 2;
                break;
            case DirtWheelPhysicsType.Separate:
                pointToApplyPhysics = carTransform.position + carTransform.TransformVector(separatedPointForApplyPhysics);
                break;
        }
    }

    public void SetTideType(OffroadCarController.TideType currentTideType)
    {
        CurrentTideType = currentTideType;

        // Selects the emitter built for this tide type in SetAllParticles.
        _particle = particles.FirstOrDefault(x => x.type == CurrentTideType).particle;
    }

    public void SmokeWeedEveryday()
    {
        // Entering rain switches to the Dirt emitter once. Leaving rain only clears the flag, so
        // the Dirt emitter stays selected.
        if (SurfaceManager.Instance.currentWeatherType == WeatherConditionsTypeEnum.Rain)
        {
            if (!isInRain)
            {
                isInRain = true;
                SetTideType(OffroadCarController.TideType.Dirt);
            }
        }
        else if (isInRain)
        {
            isInRain = false;
        }

        if (_particle == null)
            return;

        if (inDirt || isInRain)
        {
            // Above speed 40, emission stops but the emitter object stays active.
            if (m_rcc.speed < 40)
            {
                if (m_rcc.speed > 0 && m_rcc.gasInput > 0.05f && !_particle.gameObject.activeSelf && m_rcc.speed > 0)
                {
                    _particle.gameObject.SetActive(true);
                }

                if (!_particle.enableEmission && m_rcc.speed > 0)
                {
                    _particle.enableEmission = true;
                }

                if (m_rcc.gasInput > 0.05f)
                {
                    // Rain alone uses 60 percent of the dirt rate. Throttle gives 25 in dirt and
                    // 15 in rain only; coasting gives 5 and 3.
                    _particle.emissionRate = 25 * (inDirt ? 1 : 0.6f);

                    _particle.startSpeed = 4f;

                    _particle.startSize = 0.5f;
                }
                else
                {
                    _particle.emissionRate = 5 * (inDirt ? 1 : 0.6f);

                    _particle.startSpeed = 5;

                    _particle.startSize = 0.7f;
                }
                // Emission is cut again when the car is nearly still, overriding the enable above.
                if (_particle.enableEmission && m_rcc.speed < 0.1f)
                {
                    _particle.enableEmission = false;
                }
            }
            else if (_particle.enableEmission)
            {
                _particle.enableEmission = false;
            }
        }
        else
        {
            // Outside dirt and rain, the emitter is switched off and hidden.
            if (_particle.enableEmission)
            {
                _particle.enableEmission = false;
            }

            if (_particle.gameObject.activeSelf)
            {
                _particle.gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
