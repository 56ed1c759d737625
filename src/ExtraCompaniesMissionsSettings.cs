/*
 * Asset listing the mission settings of each extra company; GetSettingsByType returns the first
 * entry with the requested type.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "ExtraCompaniesMissionsSettings", menuName = "Data/ExtraCompanies/ExtraCompaniesMissionsSettings")]
public class ExtraCompaniesMissionsSettings : ScriptableObject
{
   [SerializeField]
   private ExtraCompanyMissionsSettings[] allCompaniesMissionsSettings;


   public ExtraCompanyMissionsSettings[] AllCompaniesMissionsSettings => allCompaniesMissionsSettings;


   public ExtraCompanyMissionsSettings GetSettingsByType(ExtraCompanyType type)
   {
      // First throws InvalidOperationException when no entry has the type.
      return allCompaniesMissionsSettings.First(x => x.type == type);
   }
}
