using UnityEngine;
using UnityEngine.UI;
using GM.Localization;

public class MissionsScreen : ScreenGUI
{
    public MissionsScreen()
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
