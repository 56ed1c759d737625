/*
 * Base class for in-game booster buttons. A click gets the booster object from the booster
 * controller, subscribes the state callback, and triggers the booster. The booster then reports
 * its start and end through IsUseAction, which switches IsUse, the booster's own flag, the button
 * and the used panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public abstract class BoosterUI : MonoBehaviour
{
    [SerializeField] protected Button _boosterButton;
    [SerializeField] protected GameObject _panelObject;
    [SerializeField] protected GameObject _usedPanel;
    [SerializeField] protected Text _countBoxText;

    [SerializeField] protected TypeBoosterEnum _typeBooster;

    public TypeBoosterEnum TypeBooster => _typeBooster;

    public bool IsUse;
    protected Booster usedBooster;

    public virtual void Show()
    {
        if (_panelObject)
        {
            _panelObject.SetActive(true);
        }

        if (_countBoxText)
        {
            // First throws when the player list has no entry for this type.
            _countBoxText.text = PlayerData.BoosterConfig.BoosterPlayerList.First(booster => booster.TypeBooster == _typeBooster).CountBoosters
                .ToString();
        }
    }

    public virtual void Close()
    {
        if (_panelObject)
        {
            _panelObject.SetActive(false);
        }
        
    }

    protected virtual void UseBooster(bool isUse)
    {
        Debug.Log("Booster " + _typeBooster + " isUse = " + isUse);

        if (isUse)
        {
            IsUse = true;
            usedBooster.IsUseBooster = true;
        }
        else
        {
            IsUse = false;
            usedBooster.IsUseBooster = false;
            // Unsubscribing when the booster ends lets the next click subscribe again, and the
            // panel closes once the player has none of this type left.
            usedBooster.IsUseAction -= UseBooster;
            if (PlayerData.BoosterConfig.BoosterPlayerList.First(booster => booster.TypeBooster == _typeBooster).CountBoosters < 1)
            {
                Close();
            }
        }

        if (_boosterButton)
        {
            // The button is disabled while the booster is active and enabled again when it ends.
            _boosterButton.interactable = !isUse;
        }

        if (_usedPanel != null)
        {
            _usedPanel.SetActive(isUse);
        }
    }

    protected virtual void Start()
    {
        IsUse = false;

        if (_boosterButton)
        {
            _boosterButton.onClick.RemoveAllListeners();
            _boosterButton.onClick.AddListener(UseBooster);
        }
    }

    public void UseBooster()
    {
        usedBooster = GameManager.Instance.BoosterController.UseBooster(_typeBooster);

        // The subscription is skipped while IsUse is true, so a click during an active booster
        // does not add a second callback.
        if (!IsUse)
        {
            usedBooster.IsUseAction += UseBooster;
        }

        usedBooster.UseBooster();
    }
}
