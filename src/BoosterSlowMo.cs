/*
 * Slows global time to ForceSlowMo for TimeUse seconds and signals listeners at the start and end.
 */
using System.Collections;
using UnityEngine;


public class BoosterSlowMo : Booster
{
    public float TimeUse;
    public float ForceSlowMo;

    public override void UseBooster()
    {
        Debug.Log("SLOW MO");
        StartCoroutine(StartSlowMo());
    }

    private IEnumerator StartSlowMo()
    {
        IsUseAction?.Invoke(true);
        Time.timeScale = ForceSlowMo;
        // The realtime wait keeps the duration unaffected by the slowed time scale.
        yield return new WaitForSecondsRealtime(TimeUse);
        Time.timeScale = 1f;
        IsUseAction?.Invoke(false);
    }
}
