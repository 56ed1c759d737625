/*
 * Persistent singleton that regenerates oil, one unit per timeToAddOil seconds of unscaled time,
 * while PlayerData's oil is below MaxOil. It listens for oil changes to start or stop. On start
 * and on regaining focus, it credits whole intervals that passed while away, capped at the missing
 * amount.
 */
using UnityEngine;

public class OilGenerator : Singleton<OilGenerator>
{
    bool isNeedGenerate;
    float timer;
    [SerializeField]
    float timeToAddOil = 480;

    string oilGeneratorActiveTimeKey = "oilGeneratorActiveTimeKey";
    string oilGeneratorTimerKey = "oilGeneratorTimerKey";

    private void Awake()
    {
        if (Singleton<OilGenerator>.Instance == this)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        PlayerData.Instance.AddChangeOilActoin(OnChangeOil);

        LoadDifferenceTime();
        // Passing the current amount as both values starts or stops generation to match the stock
        // after the offline credit.
        OnChangeOil(PlayerData.Instance.Oil, PlayerData.Instance.Oil);
        SaveDifferenceTime();
    }

    private void LoadDifferenceTime()
    {
        int differenceInSeconds = DateTimeSaver.GetDifferenceInSeconds(oilGeneratorActiveTimeKey);

        int needAddOil = PlayerData.Instance.MaxOil - PlayerData.Instance.Oil;
        if(needAddOil > 0)
        {
            // Example: 1000 seconds away with 3 missing grants 2 units, and the 40 leftover
            // seconds join the saved timer. With only 1 missing, the grant is capped and the timer
            // resets.
            int countToAdd = differenceInSeconds / (int)timeToAddOil;

            if(countToAdd > 0)
            {
                if (countToAdd > needAddOil)
                    countToAdd = needAddOil;

                PlayerData.Instance.ChangeOil(countToAdd, true);
            }

            timer = PlayerPrefs.GetInt(oilGeneratorTimerKey);

            int reduceTime = differenceInSeconds - (countToAdd * (int)timeToAddOil);

            timer = countToAdd < needAddOil ? timer + reduceTime : 0;
        }
    }

    void OnChangeOil(int oldOil, int newOil)
    {
        if (newOil < PlayerData.Instance.MaxOil && !isNeedGenerate)
        {
            StartGenerate();
        }
        else if(newOil >= PlayerData.Instance.MaxOil && isNeedGenerate)
        {
            StopGenerate();
        }
    }

    void StartGenerate()
    {
        isNeedGenerate = true;
    }
    void StopGenerate()
    {
        isNeedGenerate = false;
        timer = 0;
    }

    private void Update()
    {
        if (isNeedGenerate)
        {
            timer += Time.unscaledDeltaTime;

            if (timer >= timeToAddOil)
            {
                // Stopping before adding zeroes the timer and flag, so an OnChangeOil call for an
                // amount still below MaxOil starts a fresh cycle.
                StopGenerate();
                PlayerData.Instance.ChangeOil(1, true);
            }
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        if (isNeedGenerate)
        {
            if (!focus)
            {
                SaveDifferenceTime();
            }
            else if (focus)
            {
                LoadDifferenceTime();
            }
        }
    }

    void SaveDifferenceTime()
    {
        DateTimeSaver.SetDateTime(oilGeneratorActiveTimeKey, System.DateTime.Now);
        PlayerPrefs.SetInt(oilGeneratorTimerKey, (int)timer);
    }
}
