/*
 * A screen type with empty Start and Update that adds nothing to ScreenGUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenPopupGame : ScreenGUI
{
    private void Start() {
        
    }
    private void Update() {
        
    }
}
