/*
 * Spawns a copy of the glow prefab as a child of this UI element, centred, unrotated and sized to
 * match it, then schedules SetPosition a tenth of a second later.
 */
using UnityEngine;

public class GlowSpawner : MonoBehaviour
{
    [SerializeField] private RectTransform glowRect = default;
    private RectTransform spawnedRect = default;

    private void Start()
    {
        spawnedRect = Instantiate(glowRect, transform);
        spawnedRect.anchoredPosition = Vector3.zero;
        spawnedRect.localRotation = Quaternion.identity;
        spawnedRect.sizeDelta = (transform as RectTransform).sizeDelta;
        Invoker.InvokeDelayed(SetPosition, 0.1f);
    }

    private void SetPosition()
    {

    }
}
