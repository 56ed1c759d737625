/*
 * Pair of toggle buttons for tire release. Turning it on posts a localized message to the
 * information panel, reports the low-tires condition through NoDoneConditionAction and swaps to
 * the off button. Turning it off posts its own message and swaps back.
 */
using VALRABEX;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

//Упраление выпуска шин. Нажатие на кнопку или вторичка с игроком.
public class TireReleaseSystemDisplay : MonoBehaviour
{
    [SerializeField] Button _tireReleaseOnButton;
    [SerializeField] Button _tireReleaseOffButton;
    [SerializeField] Image _tireReleaseIconDangerImage;

    #region KEY LOCALIZATION
    [Header("Key Localization")]
    [SerializeField] string _keyTireReleaseOnLocalizaion;
    [SerializeField] string _keyTireReleaseOffLocalizaion;
    #endregion

    void Start()
    {
        // Runtime listeners are cleared before adding, so each button keeps one runtime handler.
        _tireReleaseOnButton.onClick.RemoveAllListeners();
        _tireReleaseOffButton.onClick.RemoveAllListeners();
        
        _tireReleaseOnButton.onClick.AddListener(OnTireRelease);
        _tireReleaseOffButton.onClick.AddListener(OffTireRelease);
    }

    void OnTireRelease()
    {
        GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyTireReleaseOnLocalizaion));
        Singleton<MapMissions>.Instance.CurrentMission.NoDoneConditionAction(ConditionMissionTypeEnum.Condition6_LowTires);
        // After either press only one of the two buttons is visible.
        _tireReleaseOnButton.gameObject.SetActive(false);
        _tireReleaseOffButton.gameObject.SetActive(true);
    }

    void OffTireRelease()
    {
        // Turning release off reports nothing to the mission.
        GameManager.Instance.PanelInformation.Show(LocalizationService.Instance.GetTextByKey(_keyTireReleaseOffLocalizaion));
        _tireReleaseOnButton.gameObject.SetActive(true);
        _tireReleaseOffButton.gameObject.SetActive(false);
    }
}
