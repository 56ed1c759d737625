/*
 * Screen that logs an error-level message each time it is enabled.
 */
using DG.Tweening;
using UnityEngine;

public class ScreenTutorial : ScreenGUI
{
    private void OnEnable() {

        Debug.LogError("TUTORIA LSHOW");

    }




}
