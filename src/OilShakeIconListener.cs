/*
 * Shakes the attached RectTransform with DOTween whenever PlayerData reports an oil change,
 * whether the value rose or fell.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OilShakeIconListener : MonoBehaviour
{
    private RectTransform iconImageRect;

    private void Awake()
    {
        iconImageRect = GetComponent<RectTransform>();
    }

    private void Start()
    {
        PlayerData.Instance.AddChangeOilActoin(ChangeOil);
    }

    private void OnDestroy()
    {
        if (PlayerData.Instance)
        {
            PlayerData.Instance.RemoveChangeOilActoin(ChangeOil);
        }
    }

    private void ChangeOil(int oldOil, int newOil)
    {
        Shake();
    }

    private void Shake()
    {
        // Shakes for 0.4 seconds with strength 6 and vibrato 100.
        iconImageRect.DOShakePosition(0.4f, 6, 100);
    }
}
