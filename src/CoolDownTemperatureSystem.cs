/*
 * Persistent singleton that cools every car flagged as over the temperature limit, at one full
 * unit per TimeToFullCoolDown seconds. It uses unscaled time, so cooling continues while the game
 * is paused. SetActiveSystem turns it on, and Update turns it off once no car is flagged. Time
 * spent out of focus is stamped on leaving and applied on return.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoolDownTemperatureSystem : Singleton<CoolDownTemperatureSystem>
{
    List<CarInformation> allCarsInformations;

    bool isActive;
    [SerializeField]
    float timeToFullCoolDown = 600;
    public int costToCoolDownForDiamonds = 100;
    public float TimeToFullCoolDown { get { return timeToFullCoolDown; } }

    string coolDownDifferenceTimeKey = "coolDownDifferenceTimeKey";

    private void Awake()
    {
        if (Singleton<CoolDownTemperatureSystem>.Instance == this)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        allCarsInformations = PlayerData.CarInformation.CarInformationList;

        Load();

        // Stamping the time right after Load means the next focus return measures only from this
        // point.
        Save();
    }

    private void Update()
    {
        if (isActive)
        {
            if (!AddToAllCarsTemperature(-(1 / TimeToFullCoolDown) * Time.unscaledDeltaTime)) SetActiveSystem(false);
        }
    }

    private bool AddToAllCarsTemperature(float value)
    {
        bool isAnyCarOutOfLimits = false;
        foreach (CarInformation info in allCarsInformations)
        {
            if (info.isTemperatureOutOfLimits)
            {
                isAnyCarOutOfLimits = true;
                info.temperature += value;

                // A car leaves the flagged set once it reaches 0 or below. It still counts as
                // flagged for this call, so the system stops one frame later.
                if(info.temperature <= 0)
                {
                    info.isTemperatureOutOfLimits = false;
                }
            }
        }
        return isAnyCarOutOfLimits;
    }

    public void SetActiveSystem(bool value)
    {
        isActive = value;
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus) Load();
        else Save();
    }

    void Load()
    {
        if (isActive)
        {
            int differenceInSeconds = DateTimeSaver.GetDifferenceInSeconds(coolDownDifferenceTimeKey);
            AddToAllCarsTemperature(-(1 / TimeToFullCoolDown) * differenceInSeconds);
        }
    }
    void Save()
    {
        DateTimeSaver.SetDateTime(coolDownDifferenceTimeKey, System.DateTime.Now);
    }
}
