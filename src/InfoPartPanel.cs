/*
 * Confirmation panel for buying one tuning part. Init remembers the ButtonTuningPart and which
 * currency to use, then shows the panel. Buy calls the matching purchase on that part, closes the
 * panel and sends an analytics event with the current tuning type and part name. Start wires both
 * buttons and fills the three labels from LocalizationService.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;
using UnityEngine.UI;
using GM.Localization;

public class InfoPartPanel : MonoBehaviour
{
    [Header("BuyPartPanel")] public GameObject _infoPanel;

    public Button
        _buyButtonPart; // Кнопка, при нажатии на которую выбирается часть машины и закрывается экран покупки,

    public Button _closeButtonPart; // при нажатии данной кнопки закроется интерфейс покупки.

    [SerializeField] private Text _buyText;
    [SerializeField] private Text _closeText;
    [SerializeField] private Text _infoBuyText;

    [SerializeField] private string _keyBuyLocalization;
    [SerializeField] private string _keyCloseLocalization;
    [SerializeField] private string _keyInfoBuyLocalization;

    private ButtonTuningPart _tuningPart;
    private bool isForGold;

    void Start()
    {
        // RemoveAllListeners clears only listeners added in code; persistent listeners assigned in
        // the inspector still fire.
        _buyButtonPart.onClick.RemoveAllListeners();
        _buyButtonPart.onClick.AddListener(Buy);
        _closeButtonPart.onClick.RemoveAllListeners();
        _closeButtonPart.onClick.AddListener(Close);
        _buyText.text = LocalizationService.Instance.GetTextByKey(_keyBuyLocalization);
        _closeText.text = LocalizationService.Instance.GetTextByKey(_keyCloseLocalization);
        _infoBuyText.text = LocalizationService.Instance.GetTextByKey(_keyInfoBuyLocalization);
    }

    /// <summary>
    /// Must run before the buy button is pressed, because Buy uses _tuningPart; activating the
    /// object here also lets Start run on the first showing.
    /// </summary>
    public void Init(ButtonTuningPart tuningPart, bool isForGold)
    {
        this.isForGold = isForGold;
        _tuningPart = tuningPart;
        gameObject.SetActive(true);
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }

    private void Buy()
    {
        // Chooses gold or diamond purchase from the flag set by the last Init.
        if (isForGold)
        {
            _tuningPart.BuyTuningForGold();
        }
        else
        {
            _tuningPart.BuyTuningForDiamonds();
        }

        Close();
        // The tuning type is read from MenuController at click time, not at the time Init was
        // called.
        var eventName = "Покупка тюнинга";
        var eventDictionary = new Dictionary<string, object>();
        eventDictionary.Add("Тип тюнинга", MenuController.Instance.TypeTuning);
        eventDictionary.Add("Конкретная часть тюнинга", _tuningPart.NameTuning);
        Analytics.CustomEvent(eventName, eventDictionary);
    }
}
