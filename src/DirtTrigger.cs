/*
 * Feeds ground-surface settings to the player's DirtChecker while its collider is inside this
 * trigger. Enter and stay mark it as in dirt, exit marks it as out, and each time the checker is
 * found, the mapped tide type, DirtForce and force direction are copied too.
 * DirtSettingsController may replace DirtForce at scene start, and subclasses change only the
 * force direction, through SetForceDirection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DirtTrigger : MonoBehaviour
{

    public bool isHardTide;

    public enum TideType {
        None,
        Dirt,
        Water,
        Swamp,
        Sand,
        Snow
    }

    public TideType CurrentTideType;
    public float TimeCount = 0.5f;
    public float DirtForce = 1f;





    private void OnTriggerEnter(Collider other)
    {   
        CheckAndSetOther(other);

    }

    private IEnumerator BrakeCar(RCC_CarControllerV3 car)
    {
        float speed = car.speed;
        float count = 0;
        Rigidbody rb = car.GetComponent<Rigidbody>();
        float koefSpeed = car.speed * .3f / 100;
        float targetSpeed = car.maxspeed = car.maxspeed / 1.2f;
        while (count <= speed)
        {
            yield return new WaitForEndOfFrame();
            car.speed = Mathf.SmoothStep(car.speed,
                                        targetSpeed,
                                        Time.time / 5f);
            count += TimeCount; 
            rb.velocity *= koefSpeed;

        }
    }

    /// <summary>
    /// Maps this trigger's TideType to OffroadCarController's: Swamp becomes Water, and None or any
    /// unlisted value gives None.
    /// </summary>
    private OffroadCarController.TideType GetTideType()
    {
        OffroadCarController.TideType current = OffroadCarController.TideType.None;
        switch (CurrentTideType)
        {
            case TideType.Dirt:
                current = OffroadCarController.TideType.Dirt;
                break;
            case TideType.Snow:
                current = OffroadCarController.TideType.Snow;
                break;
            case TideType.Sand:
                current = OffroadCarController.TideType.Sand;
                break;
            case TideType.Water:
                current = OffroadCarController.TideType.Water;
                break;
            case TideType.Swamp:
                current = OffroadCarController.TideType.Water;
                break;
        }
        return current;
    }

    private void OnTriggerStay(Collider other)
    {
        CheckAndSetOther(other);
    }

    

    

    void CheckAndSetOther(Collider other, bool inDirt = true) {
        
        // All three are required: the collider must be tagged Player, must be a trigger itself,
        // and must carry a DirtChecker.
        if (other.tag == "Player" && other.isTrigger)
        {

            DirtChecker checkerOnOther = other.GetComponent<DirtChecker>();
            if (checkerOnOther)
            {
                checkerOnOther.inDirt = inDirt;

                checkerOnOther.SetTideType(GetTideType());
                checkerOnOther.TideForce = DirtForce;
                SetForceDirection(checkerOnOther);
            }

        }
    }

    /// <summary>
    /// Clears the fixed-direction flag, so a checker that got one from a RiverTrigger stops using
    /// it once this trigger updates it.
    /// </summary>
    protected virtual void SetForceDirection(DirtChecker otherDirtChecker)
    {
        otherDirtChecker.isOneDirectionForce = false;
    }


    /// <summary>
    /// Exit still writes the tide type and force, only with inDirt set to false.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        CheckAndSetOther(other, false);
    }
}
