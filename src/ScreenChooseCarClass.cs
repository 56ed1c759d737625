/*
 * Plain MonoBehaviour with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using GM.Localization;

public class ScreenChooseCarClass : MonoBehaviour
{
    public ScreenChooseCarClass()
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
