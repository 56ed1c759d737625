/*
 * Asset "SettingCards": every card of the game with its rarity, type and drop chance, and the name
 * and glow colour of each rarity. A card is drawn at random among the accessible cards of the asked
 * rarity or type, weighted by its ChanceCard. A car card stops being accessible once the player
 * owns that car or has cards enough to buy it; the ids of those cards are saved with the profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "SettingCards", menuName = "Data/SettingCards")]
public class CardsSetting : ScriptableObject
{
    public List<Card> CardsList;
    public List<CardRarityData> CardRarityDataList;

    public Card GetCard(CardRarityEnum cardRarity)
    {
        return GetRandomCard(CardsList.Where(card => !card.IsNotAccessible && card.CardRarity == cardRarity).ToList());
    }

    public Card GetCard(CardTypeEnum cardType)
    {
        return GetRandomCard(CardsList.Where(card => !card.IsNotAccessible && card.CardType == cardType).ToList());
    }

    private Card GetRandomCard(List<Card> cards)
    {
        // When every card of this rarity or type is no longer accessible, any accessible card is given.
        if (cards.Count == 0)
        {
            cards = CardsList.Where(card => !card.IsNotAccessible).ToList();
        }

        float value = UnityEngine.Random.Range(0f, cards.Sum(card => card.ChanceCard));
        foreach (var card in cards)
        {
            value -= card.ChanceCard;
            if (value < 0)
            {
                return card;
            }
        }

        return cards.Last();
    }

    public Sprite GetSpriteCard(string nameCard)
    {
        return CardsList.First(card => card.NameCard == nameCard).SpriteCard;
    }

    public CardRarityData GetCardRariryDataByType(CardRarityEnum cardRarity)
    {
        return CardRarityDataList.First(data => data.CardRarity == cardRarity);
    }

    public void SetNotAccessibleCard(string nameCard)
    {
        var card = CardsList.FirstOrDefault(x => x.NameCard == nameCard);
        if (card != null)
        {
            card.IsNotAccessible = true;
        }
    }

    public void SetNotAccessibleCard(int[] idCards)
    {
        foreach (var card in CardsList)
        {
            card.IsNotAccessible = idCards.Contains(card.IdCard);
        }
    }

    public int[] GetIdNotAccessibleCards()
    {
        return CardsList.Where(card => card.IsNotAccessible).Select(card => card.IdCard).ToArray();
    }

    public void Clear()
    {
        foreach (var card in CardsList)
        {
            card.IsNotAccessible = false;
        }
    }
}

[Serializable]
public class Card
{
    public string NameCard;
    public int IdCard;
    public CardTypeEnum CardType;
    public CardRarityEnum CardRarity;
    public Sprite SpriteCard;
    public float ChanceCard = 1;

    [NonSerialized] public bool IsNotAccessible;
}

[Serializable]
public class CardRarityData
{
    public CardRarityEnum CardRarity;
    public string nameKey;
    public Color glowColor = Color.white;
}
