// Stand-in for RCC_MobileButtons (car physics asset): the touch controls; the game added the tyre
// pressure scrollbar (tireReleaseScrollbar, 1 = fully inflated), made as a child when the scene
// did not set it.
using UnityEngine;
using UnityEngine.UI;

public class RCC_MobileButtons : MonoBehaviour
{
    public Scrollbar tireReleaseScrollbar;

    private void Awake()
    {
        if (tireReleaseScrollbar != null) return;
        var go = new GameObject("TireReleaseScrollbar");
        go.transform.SetParent(transform, false);
        tireReleaseScrollbar = go.AddComponent<Scrollbar>();
        tireReleaseScrollbar.value = 1f;
    }
}
