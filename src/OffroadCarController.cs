/*
 * Adds off-road behaviour on top of an RCC car controller: differential lock, low gear, mud
 * detection through a set of DirtChecker components, tyre deflation and light switching. Every
 * frame, Update lets each checker run its own logic, then treats the car as in mud only when all
 * checkers agree, and rewrites drag, engine torque and top speed from the stored base values.
 * FixedUpdate runs each checker's physics and, in low gear, bleeds off speed. Init must supply the
 * base power before Update runs, because every torque value in DirtLogics is derived from it.
 */
using UnityEngine;
using GM.Localization;

public class OffroadCarController : MonoBehaviour
{
    [HideInInspector]
    public enum TideType
    {
        None, Dirt, Water, Swamp, Sand, Snow,
    }

    [Header("Text Localization")]
    [SerializeField] string _keyDiffONLocalization;
    [SerializeField] string _keyDiffOFFLocalization;
    [SerializeField] string _keyLowONLocalization;
    [SerializeField] string _keyLowOFFLocalization;

    private RCC_CarControllerV3 rcc;
    private RCC_MobileButtons mobileButtons;
    [SerializeField] private DirtChecker[] dirtCheckers;
    private Rigidbody carRB;
    /// <summary>
    /// Drag is read from the rigidbody in Start and restored whenever the car leaves mud.
    /// </summary>
    private float carDrag;
    private float _originalPower;
    /// <summary>
    /// This class only reads this value; if it is left at zero, leaving low gear or mud sets rcc's
    /// top speed to zero.
    /// </summary>
    public float OriginalMaxSpeed;
    [HideInInspector]
    public bool isWheelLow;
    /// <summary>
    /// Set to 1 while low gear is on and to 0 otherwise.
    /// </summary>
    [HideInInspector]
    public float KoeffStiffnes;
    private Transform dirtParent = null;
    public bool diffLock;
    public bool lowGear;
    bool isTiresReleased = false;
    bool inDirt;
    bool isTires;
    private bool isInNight;


    public void Init(float originalPower)
    {
        _originalPower = originalPower;
    }

    public void OffPartikleDirt()
    {
        Transform partikleDirt = transform.Find("DirtParticles");
        if (partikleDirt == null) return;
        for (int i = 0; i < partikleDirt.childCount; i++)
        {
            partikleDirt.GetChild(i).gameObject.SetActive(false);
        }
    }
    void Start()
    {
        rcc = transform.GetComponent<RCC_CarControllerV3>();
        carRB = GetComponent<Rigidbody>();
        carDrag = carRB.drag;

        // Only a player-controllable, non-AI car is switched to semi-automatic gears.
        if (!rcc.AIController && rcc.canControl)
        {
            rcc.semiAutomaticGear = true;
        }

        mobileButtons = FindObjectOfType<RCC_MobileButtons>();

        SetActiveLights(false);
        InitAllDirtCheckers();
        Deformable.InitDeformers();
    }
    void InitAllDirtCheckers()
    {
        foreach (var dirt in dirtCheckers)
        {
            dirt.Init(rcc);
        }
    }
    public void DiffLock()
    {
        Debug.LogError("DIFF");
        if (diffLock)
        {
            GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyDiffOFFLocalization));
            diffLock = false;
        
            // Trucks return here with only the flag flipped and the message shown. Their rcc
            // differential settings stay untouched, and on engaging no achievement is counted.
            if (PlayerData.CarInformation.CurrentCar.CarClass == CarClassEnum.Truck)
            {
                return;
            }

            rcc.difflock = false;
            rcc.biasedWheelTorque = 70f;
            diffLock = false;
        }
        else
        {
            GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyDiffONLocalization));

            // Engaging the lock reports condition 7 to the current mission through
            // NoDoneConditionAction.
            Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition7_LockDiff);

            diffLock = true;
        
            //Блокировка дифференциала ON
            if (PlayerData.CarInformation.CurrentCar.CarClass == CarClassEnum.Truck)
            {
                return;
            }
            // Locking lowers biasedWheelTorque from the unlocked value of 70 to 50 and turns on
            // rcc's difflock.
            rcc.biasedWheelTorque = 50f;
            rcc.difflock = true;
            diffLock = true;

            Singleton<AchievementsController>.Instance.Increment(StatisticValues.UseLockDiff, 1);
        }
    }

    /// <summary>
    /// Engaging caps top speed at 10 and adds 1000 to whatever torque rcc has at that moment. While
    /// in mud, DirtLogics overrides the torque every frame; out of mud, it leaves both values as
    /// set here. Disengaging restores base speed and power.
    /// </summary>
    public void LowGear()
    {
        if (lowGear)
        {

            GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyLowOFFLocalization));
            rcc.maxspeed = OriginalMaxSpeed;
            rcc.engineTorque = _originalPower;
            lowGear = false;
        
            // orgMaxSpeed is zeroed in both directions of the toggle.
            rcc.orgMaxSpeed = 0;
            KoeffStiffnes = 0;

            SetLowInDirtCheckers(false);
        }
        else
        {
            GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyLowONLocalization));
            Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition8_LowGear);

            rcc.maxspeed = 10;
            rcc.engineTorque = rcc.engineTorque + 1000;

            rcc.orgMaxSpeed = 0;
            KoeffStiffnes = 1;
            lowGear = true;

            Singleton<AchievementsController>.Instance.Increment(StatisticValues.UseLowGear, 1);

            SetLowInDirtCheckers(true);
        }
    }
    /// <summary>
    /// Each checker receives the low-gear flag so its own mud logic can take it into account.
    /// </summary>
    void SetLowInDirtCheckers(bool value)
    {
        foreach (var dirt in dirtCheckers)
        {
            dirt.lowGear = value;
        }
    }


    void Update()
    {
        DirtLogics();
        SmokeWeedEveryday();
    }
    public bool InDirt => inDirt;
    public void DirtLogics()
    {
        foreach (var dirt in dirtCheckers)
        {
            dirt.DirtLogics();
        }
        // Checkers update first, so the test below reads this frame's values. An empty checker
        // array leaves inDirt true.
        inDirt = true;
        foreach (var dirt in dirtCheckers)
        {
            if (!dirt.inDirt)
            {
                inDirt = false;
                break;
            }
        }

        //Если в грязи...
        if (inDirt)
        {
            // Example with base power 4000: mud alone gives torque 100 at half top speed, deflated
            // tyres lower it to 50, and low gear gives 2400.
            carRB.drag = 2;

            if (!lowGear)
            {
                rcc.engineTorque = _originalPower / 40;
                rcc.maxspeed = OriginalMaxSpeed / 2;

                //Если тиры сдуваются
                if (mobileButtons.tireReleaseScrollbar.value < 0.65)
                {
                    if (!isTiresReleased)
                    {
                        isTiresReleased = true;
                        //Увеличение статитстики пользование подкачкой. Увеличитель +1
                        Singleton<AchievementsController>.Instance.Increment(StatisticValues.UseFlatTires, 1);
                    }

                    rcc.engineTorque = _originalPower / 80;
                    rcc.maxspeed = OriginalMaxSpeed / 2;
                }
                else if (isTiresReleased)
                    isTiresReleased = false;
            }
            else
            {
                rcc.engineTorque = _originalPower * .6f;
                rcc.maxspeed = OriginalMaxSpeed / 2;
            }
        }
        else
        {
            // Leaving mud restores the saved drag; in low gear, torque and speed stay as LowGear
            // set them.
            carRB.drag = carDrag;

            if (!lowGear)
            {
                rcc.engineTorque = _originalPower;
                rcc.maxspeed = OriginalMaxSpeed;
            }
        }
    }

    private void FixedUpdate()
    {
        if (lowGear)
        {
            // This runs every physics step, so velocity is cut by 2% per step.
            carRB.velocity *= 0.98f;
        }
        foreach (var dirt in dirtCheckers)
        {
            dirt.DirtPhysics();
        }
    }

    private void SmokeWeedEveryday()
    {
        foreach (var dirt in dirtCheckers)
        {
            dirt.SmokeWeedEveryday();

        }
    }

    public void SetIsInNight(bool value)
    {
        isInNight = value;
    }


    /// <summary>
    /// Lights stay on at night whatever value is passed. SetIsInNight alone does not switch them;
    /// the new night state applies on the next call here.
    /// </summary>
    public void SetActiveLights(bool value)
    {
        var lights = GetComponentsInChildren<LightCastom>();
        foreach (var light in lights)
        {
            light.gameObject.SetActive(value || isInNight);
        }
    }

    /// <summary>
    /// Returns the live array, not a copy.
    /// </summary>
    public DirtChecker[] Debug_GetAllDirtCheckers()
    {
        return dirtCheckers;
    }
}
