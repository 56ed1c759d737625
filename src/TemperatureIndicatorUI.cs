/*
 * Shows the current car's temperature as an image fill and, the first time it passes 0.6, a
 * one-off warning panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TemperatureIndicatorUI : MonoBehaviour
{
    [SerializeField] Image fillImage = null;

    CarTemperatureSystem carTemperatureSystem;

    bool isNeedShowMessage = true;
    float valueStep = 0.6f;

    public void Init()
    {
        carTemperatureSystem = GameManager.Instance.CarController.CurrentCarView.GetComponent<CarTemperatureSystem>();

        if (!carTemperatureSystem)
        {
            return;
        }

        // Assignment replaces any handler already on the event rather than adding to it.
        carTemperatureSystem.OnAddTemperatureAction = UpdateDisplayPart;
    }

    void UpdateDisplayPart(float value)
    {
        fillImage.fillAmount = value;

        // The warning flag is never reset here, so the message appears once per component.
        if(isNeedShowMessage && value > valueStep)
        {
            ShowMessage();
        }
    }

    void ShowMessage()
    {
        isNeedShowMessage = false;

        GameManager.Instance.PausePanelInformation.Show(GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey("Message.CarTemperature.OverStep"));
    }
}
