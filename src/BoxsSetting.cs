/*
 * Asset "SettingBoxs": the boxes of the shop with their names, picture, cost, the rarity of the card
 * each box always holds first, and the chance of each rarity for the other cards. Also keeps whether
 * the player has already taken the free gold box (saved with the profile).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "SettingBoxs", menuName = "Data/SettingBoxs")]
public class BoxsSetting : ScriptableObject
{
    public List<Box> BoxsList;

    [NonSerialized] public bool isGetFreeGoldBox;

    public Box GetBoxDataByType(TypeBoxEnum typeBox)
    {
        return BoxsList.First(box => box.TypeBox == typeBox);
    }

    public CardRarityEnum GetCardRarityInBox(TypeBoxEnum typeBox)
    {
        var rarityChanges = GetBoxDataByType(typeBox).CardRarityChangesList;
        float value = UnityEngine.Random.Range(0f, rarityChanges.Sum(rarity => rarity.ChanceRarityCard));
        foreach (var rarityChange in rarityChanges)
        {
            value -= rarityChange.ChanceRarityCard;
            if (value < 0)
            {
                return rarityChange.CardRarity;
            }
        }

        return rarityChanges.Last().CardRarity;
    }
}

[Serializable]
public class Box
{
    public TypeBoxEnum TypeBox;
    public string NameBox;
    public string DescriptionBox;
    public Sprite ImageBoxSprite;
    public int CostBox;
    public bool isAdsCost;
    public CardRarityEnum firstCardRarity;
    public List<CardRarityChange> CardRarityChangesList;
}

[Serializable]
public class CardRarityChange
{
    public CardRarityEnum CardRarity;
    public float ChanceRarityCard;
}
