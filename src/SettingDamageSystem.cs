/*
 * Holds crash-damage settings: angle ranges mapped to car sides, and a speed-to-damage curve given
 * as points. GetSide picks a side for an impact angle, and Damage interpolates damage for a speed.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SettingDamageSystem", menuName = "Data/SettingDamageSystem")]
public class SettingDamageSystem : ScriptableObject
{
    [System.Serializable]
    public class CountDamage
    {
        public float CarSpeed;
        public float Damage; 
    }
	
    [System.Serializable]
    public class AngleSide
    {
        public SideEnum NameSide;
        [Range( -180f, 180f)]
        public float AngelMin;
        [Range( -180f, 180f)]
        public float AngelMax;
    }
    
	
	[Header("Angel Sides Damage")]
	public List<AngleSide> AngleSides;
	
	[Header("Count Damage")]
    public List<CountDamage> CountDamageList;
	
    [Header("Other Setting Damage")]
    public float MinimumСonditionPart;

	
    public SideEnum GetSide(float angel)
    {
		var result = SideEnum.Front;
		
		foreach (var angleSide in AngleSides)
		{
		    // Bounds are exclusive, and a later matching range overrides an earlier one; Front is
		    // returned when nothing matches.
		    if (angel > angleSide.AngelMin && angel < angleSide.AngelMax)
		    {
		        result = angleSide.NameSide;
		    }
		}

		return result;
    }

    public float Damage(float currentSpeed)
    {
        var result = 75f;
        // The list must be sorted by rising speed. Points (10,5) and (30,25) give k = 1, so speed
        // 20 yields 5+1*10 = 15, and speed 5 extends the first segment to 0. Speeds at or above
        // the last point, or lists with fewer than two points, return 75.
        for (var i = 1; i < CountDamageList.Count; i++)
        {
	        if (currentSpeed < CountDamageList[i].CarSpeed)
	        {
		        var k = (CountDamageList[i].Damage - CountDamageList[i - 1].Damage) / (CountDamageList[i].CarSpeed - CountDamageList[i - 1].CarSpeed);
		        result = CountDamageList[i - 1].Damage + k * (currentSpeed - CountDamageList[i - 1].CarSpeed);
		        break;
	        }
        }
		
        return result;
    }
}
