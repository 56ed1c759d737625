/*
 * Waits for WinchLogic's AttackTreeAction event, then shows tutorial step indexOfTutorial. It
 * unsubscribes and disables its own object so the step is shown only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorWinch : MonoBehaviour
{
    [SerializeField]
    private int indexOfTutorial = 2;
    private void Start()
    {
        WinchLogic.instance.AttackTreeAction += NextStep;
    }

    private void OnDisable()
    {
    }
    private void NextStep()
    {
        TutorController.instance.ShowStep(indexOfTutorial);
        WinchLogic.instance.AttackTreeAction -= NextStep;
        gameObject.SetActive(false);
    }
}
