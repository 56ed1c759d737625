/*
 * Empty ScreenGUI subtype that gives the garage panel its own type, so other screens can open it
 * with showScreen<GarageScreen>.
 */
using UnityEngine;
using UnityEngine.UI;
using GM.Localization;

public class GarageScreen : ScreenGUI
{
    public GarageScreen()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
