/*
 * Base for cosmetic tuning parts: Awake finds the controllers above, and Init, which subclasses
 * override, only logs by default.
 */
using UnityEngine;

public class PartTuningCar : MonoBehaviour
{
    [SerializeField] protected RCC_CarControllerV3 rccCarControllerV3;
    protected OffroadCarController offroadCarController;

    protected void Awake()
    {
        rccCarControllerV3 = GetComponentInParent<RCC_CarControllerV3>();
        offroadCarController = GetComponentInParent<OffroadCarController>();
    }

    public virtual void Init()
    {
        Debug.Log("VIRTUAL");
    }
}
