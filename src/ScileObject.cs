/*
 * Makes the object pulse by switching its x and y scale between two values 0.03 below and 0.03
 * above its starting x scale every timeFixSceles real seconds. After the loop, it rests at scale
 * one for timePauseScale seconds and then starts again. Example: a starting x scale of 1
 * alternates between 0.97 and 1.03.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScileObject : MonoBehaviour
{
    [SerializeField] private float minRazbros = 1f;
    [SerializeField] private float maxRazbros = 1.03f;
    [SerializeField] private float timeSceles = 1f;
    [SerializeField] private float timeFixSceles = 0.5f;
    [SerializeField] private float timePauseScale = 2f;
    private bool isStarted;

    void Start()
    {
        // These assignments replace the inspector values, so the serialized minimum and maximum
        // are never used.
        minRazbros = transform.localScale.x - 0.03f;
        maxRazbros = transform.localScale.x + 0.03f;
        isStarted = true;
        StartCoroutine(Scile());
    }

    private IEnumerator Scile()
    {
        var timer = 0f;
        // Each pass waits twice timeFixSceles and counts that time. Example: with timeSceles 1 and
        // timeFixSceles 0.5, one pass runs, a second of pulsing.
        while (timer < timeSceles)
        {
            var scale = transform.localScale;
            scale.x = minRazbros;
            scale.y = minRazbros;
            transform.localScale = scale;
            yield return new WaitForSecondsRealtime(timeFixSceles);
            scale.x = maxRazbros;
            scale.y = maxRazbros;
            transform.localScale = scale;
            yield return new WaitForSecondsRealtime(timeFixSceles);
            timer += timeFixSceles * 2;
        }

        // Sets all three axes to one rather than back to the starting scale.
        transform.localScale = Vector3.one;
        // This pause uses scaled time, unlike the realtime waits above, so it stalls while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(timePauseScale);
        // Each cycle starts a fresh coroutine to repeat the pulse.
        StartCoroutine(Scile());
    }

    private void OnEnable()
    {
        // On the first enable this runs before Start, which begins the first pulse; a later enable
        // begins it again, as disabling the object stopped it.
        StopAllCoroutines();
        if (isStarted)
            StartCoroutine(Scile());
    }
}
