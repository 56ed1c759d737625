/*
 * Asset listing each extra company's display and unlock settings; GetSettingsByType returns the
 * first matching entry and throws InvalidOperationException when none matches.
 */
using System.Linq;
using Assets.Scripts.Controllers;
using UnityEngine;

[CreateAssetMenu(fileName = "ExtraCompaniesSettings", menuName = "Data/ExtraCompanies/ExtraCompaniesSettings")]
public class ExtraCompaniesSettings : ScriptableObject
{
    public ExtraCompanySettings[] allCompaniesSettings;

    public ExtraCompanySettings GetSettingsByType(ExtraCompanyType type)
    {
        return allCompaniesSettings.First(x => x.type == type);
    }
}
