/*
 * Fast-start booster holding TimeUse and ForceKoef. Using it starts a coroutine that only waits
 * one frame.
 */
using System.Collections;

public class BoosterFastStart : Booster
{
    public float TimeUse;
    public float ForceKoef;


    public BoosterFastStart()
    {
    }

    public override void UseBooster()
    {
        StartCoroutine(StartFastStart());
    }

    private IEnumerator StartFastStart()
    {
        yield return null;
    }
}
