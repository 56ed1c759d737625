/*
 * Per-company asset pairing an extra company type with its missions config and its damage and
 * temperature coefficients, both defaulting to 1.
 */
using UnityEngine;
using Random = UnityEngine.Random;

[CreateAssetMenu(fileName = "ExtraCompanyMissionsSettings", menuName = "Data/ExtraCompanies/ExtraCompanyMissionsSettings")]
public class ExtraCompanyMissionsSettings : ScriptableObject
{
	public ExtraCompanyType type;
	public MissionsConfig missionsConfig;
	
	[Header("Settings")]
	public float damageCoef = 1;
	public float temperatureCoef = 1;
    
}
