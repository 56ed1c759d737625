/*
 * Editor-created asset that pairs each quest-giver type with the sprite and display name used for
 * it.
 */
using System.Collections.Generic;
using DLCSystem;
using UnityEngine;

[CreateAssetMenu(fileName = "QuestGiver", menuName = "Data/QuestGiver")]
public class QuestGiver : ScriptableObject 
{
    public List<QuestGiverInformation> QuestGiverInformationsList;
}

[System.Serializable]
public class QuestGiverInformation 
{
    public QuestGiverTypeEnum QuestGiverType;  
    public Sprite QuestGiverSprite;
    public string QuestGiverName;
}
