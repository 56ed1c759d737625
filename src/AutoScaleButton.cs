/*
 * Makes a UI element pulse by scaling it between minScale and maxScale with two coroutines that
 * start each other in turn. They wait in unscaled real time, so the pulse keeps running while the
 * game is paused. Pressing starts shrinking and releasing starts growing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AutoScaleButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private Image selfImage;

    [SerializeField] private float maxScale = 1f;

    [SerializeField] private float minScale = 0.9f;

    [SerializeField] private float scaleSpeed = 0.03f;

    [SerializeField] private float scalePeriodRealTime = 0.03f;

    private void Start()
    {
        selfImage = GetComponent<Image>();
    }

    private void OnEnable()
    {
        StartCoroutine(nameof(ScaleUp));
    }

    IEnumerator ScaleUp()
    {
        // Stopping the opposite coroutine by name keeps only one direction running. This works
        // because both coroutines are always started by name.
        StopCoroutine(nameof(ScaleDown));
        // For uniform scales, comparing squared magnitudes compares the scale factors. Steps can
        // overshoot: from 0.9 with step 0.03 the scale goes 0.93, 0.96, 0.99, 1.02 and then stops.
        while (transform.localScale.sqrMagnitude < (Vector3.one * maxScale).sqrMagnitude)
        {
            yield return new WaitForSecondsRealtime(scalePeriodRealTime);
            transform.localScale += Vector3.one * scaleSpeed;
        }

        StartCoroutine(nameof(ScaleDown));
    }

    IEnumerator ScaleDown()
    {
        StopCoroutine(nameof(ScaleUp));
        while (transform.localScale.sqrMagnitude > (Vector3.one * minScale).sqrMagnitude)
        {
            yield return new WaitForSecondsRealtime(scalePeriodRealTime);
            transform.localScale -= Vector3.one * scaleSpeed;
        }

        StartCoroutine(nameof(ScaleUp));
    }

    private void ResetScale()
    {
        transform.localScale = Vector3.one * maxScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartCoroutine(nameof(ScaleDown));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        StartCoroutine(nameof(ScaleUp));
    }
}
