/*
 * Base for car parts that react to condition: Awake finds the driving controllers above it and an
 * explosions controller below it, and SetCondition stores the value that subclasses act on.
 */
using UnityEngine;

public class PartCar : MonoBehaviour
{
    protected float _conditon;
    [SerializeField] protected RCC_CarControllerV3 rccCarControllerV3;
    protected OffroadCarController offroadCarController;
    protected ExplosionsController explosionsController;

    protected void Awake()
    {
        rccCarControllerV3 = GetComponentInParent<RCC_CarControllerV3>();
        offroadCarController = GetComponentInParent<OffroadCarController>();
        explosionsController = GetComponentInChildren<ExplosionsController>();
    }

    public virtual void SetCondition(float condition)
    {
        _conditon = condition;
    }
}
