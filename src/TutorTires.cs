/*
 * Watches a tire scrollbar every frame. Once its value is within 0.15 of NeedVauleScrollBar, it
 * snaps the mobile tire-release scrollbar to that target and closes step NextIndextutor - 1. It
 * then either shows step NextIndextutor or finishes the current mission.
 */
using UnityEngine;
using UnityEngine.UI;


public class TutorTires : MonoBehaviour
{
    [SerializeField]
    private bool isNextStep;
    [SerializeField]
    private int NextIndextutor;
    RCC_MobileButtons mobileButtons;
    [SerializeField]
    private Scrollbar tireScrollbar;
    [SerializeField]
    private float NeedVauleScrollBar = 0.14f;
    void Awake()
    {
        mobileButtons = FindObjectOfType<RCC_MobileButtons>();
    }
    void Update()
    {
        // With the default target of 0.14, any value from 0 to 0.29 passes. The check runs again
        // every frame while this component stays enabled.
        if(Mathf.Abs(tireScrollbar.value - NeedVauleScrollBar) <= 0.15f)
        {
            mobileButtons.tireReleaseScrollbar.value = NeedVauleScrollBar;
            TutorController.instance.CloseStep(NextIndextutor - 1);
            if(isNextStep)
              TutorController.instance.ShowStep(NextIndextutor);
            else
            {
                MapMissions.Instance.CurrentMission.FinishMission(true);
            }
        }
    }
}
