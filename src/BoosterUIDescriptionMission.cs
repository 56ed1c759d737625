/*
 * Shows one booster on the mission description: its localized name and, each time the object is
 * enabled, the player's count. The background, icon, name and count are hidden when the count is
 * below one.
 */
using System.Linq;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class BoosterUIDescriptionMission : MonoBehaviour
{
    [SerializeField] private TypeBoosterEnum _typeBooster;
    [SerializeField] private Text _nameBoosterText;
    [SerializeField] private Text _countBoosterText;
    [SerializeField] private Image _backImage;
    [SerializeField] private Image _iconImage;

    private void Awake()
    {
        _nameBoosterText.text =
            MonoSingleton<LocalizationService>.Instance.GetTextByKey(PlayerData.BoosterConfig.BoosterInformationsList.First(booster => booster.TypeBooster == _typeBooster)
                .NameBooster);

        // The serialized background is replaced by this object's own Image, which OnEnable
        // toggles.
        _backImage = GetComponent<Image>();
        if (_countBoosterText!=null)
        {
            // The count label starts hidden; OnEnable shows it again when at least one is owned.
            _countBoosterText.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        int countBooster = PlayerData.BoosterConfig.GetInformationBooster(_typeBooster);
        
        if (_countBoosterText != null)
        {
            _countBoosterText.text = countBooster.ToString();
        }

        _backImage.enabled = countBooster >= 1;
        _iconImage.enabled = countBooster >= 1;
        _nameBoosterText.gameObject.SetActive(countBooster >= 1);

        if (_countBoosterText != null)
        {
            _countBoosterText.gameObject.SetActive(countBooster >= 1);
        }
    }
}
