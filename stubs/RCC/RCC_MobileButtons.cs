// Stand-in for RCC_MobileButtons (car physics asset): the touch controls; the game added the tyre
// pressure scrollbar (tireReleaseScrollbar, 1 = fully inflated).
using UnityEngine;
using UnityEngine.UI;

public class RCC_MobileButtons : MonoBehaviour
{
    public Scrollbar tireReleaseScrollbar;
}
