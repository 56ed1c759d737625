/*
 * Per-company asset holding the lock flag, sprites and localization keys for an extra company,
 * plus its unlock condition: an unlock type with a numeric value, a car class and a car type.
 */
using Assets.Scripts.Controllers;
using GM.Localization;
using UnityEngine;

[CreateAssetMenu(fileName = "ExtraCompanySettings", menuName = "Data/ExtraCompanies/ExtraCompanySettings")]
public class ExtraCompanySettings : ScriptableObject
{
    public ExtraCompanyType type;
    
    public bool isLocked;
    public Sprite backSprite;
    public string titleKey;
    public string conditionKey;
    public string descriptionKey;
    public Sprite mainInfoSprite;

    [Header("ForUnlock")] 
    public UnlockExtraCompanyType unlockType;
    public int unlockValue;
    public CarClassEnum unlockCarClass;
    public CarTypeEnum unlockCarType;
}
