/*
 * At scene start, sets each DirtTrigger's DirtForce from its height relative to the vertical
 * middle of all triggers, so lower triggers get a larger force and higher ones a smaller force.
 * Hard-tide triggers get a fixed raised value, and RiverTrigger instances keep their own force.
 */
using UnityEngine;

public class DirtSettingsController : MonoBehaviour
{
    float middleEffectValue = 1f;
    float deltaEffectValue = 0.2f;
    float yPerDeltaEffectValue = 100f;

    void Start()
    {
        DirtTrigger[] dirtArray = FindObjectsOfType<DirtTrigger>();
        if(dirtArray.Length == 0) {
            return;
        }
        float minCoordinate = dirtArray[0].transform.position.y;
        float maxCoordinate = dirtArray[0].transform.position.y;
        Transform tempTransform;
        foreach(var e in dirtArray) {
            tempTransform = e.transform;
            if(minCoordinate > tempTransform.position.y) {
                minCoordinate = tempTransform.position.y;
            }
            if(maxCoordinate < tempTransform.position.y) {
                maxCoordinate = tempTransform.position.y;
            }
        }
        float coordinateValue = maxCoordinate - minCoordinate;
        float middleValue = (maxCoordinate + minCoordinate) / 2f;
        foreach(var e in dirtArray) {
            if(!(e is RiverTrigger)) {
                tempTransform = e.transform;
                // Example: with a middle of 50, a trigger at y 100 gets 1 - 50/100*0.2 = 0.9 and
                // one at y 0 gets 1.1; a hard-tide trigger gets 1.2 at any height.
                e.DirtForce = e.isHardTide ? 
                    middleEffectValue + deltaEffectValue : 
                    middleEffectValue - (tempTransform.position.y - middleValue) / yPerDeltaEffectValue * deltaEffectValue;  
            }
            
        }
        
    }


}
