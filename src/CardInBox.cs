/*
 * One card on the open-box screen and in the box information list: shows the card's picture and
 * the name and glow colour of its rarity. It lies face down until OpenCard turns it over; once it
 * has turned, CardOpenAction is raised, so the screen can open the next card.
 */
using System;
using System.Collections;
using GM.Localization;
using UnityEngine;
using UnityEngine.UI;

public class CardInBox : MonoBehaviour
{
    [SerializeField] private Image _cardImage;
    [SerializeField] private Image _glowImage;
    [SerializeField] private Text _rarityText;
    [SerializeField] private GameObject _backSide;
    [SerializeField] private float _openTime = 0.3f;

    public Action CardOpenAction;

    public void Init(Card card)
    {
        var rarityData = PlayerData.CardsConfig.GetCardRariryDataByType(card.CardRarity);
        _cardImage.sprite = card.SpriteCard;
        _glowImage.color = rarityData.glowColor;
        _rarityText.text = LocalizationService.Instance.GetTextByKey(rarityData.nameKey);
        _backSide.SetActive(true);
    }

    public void OpenCard()
    {
        _backSide.SetActive(false);
        StartCoroutine(WaitOpenCard());
    }

    private IEnumerator WaitOpenCard()
    {
        yield return new WaitForSecondsRealtime(_openTime);
        if (CardOpenAction != null)
        {
            CardOpenAction();
        }
    }
}
