/*
 * Fires a one-shot action when a car enters the trigger, stops the current car's engine and, half
 * a real-time second later, adds TutorialPosition to the car. reachedObject blocks further firing
 * until the same collider leaves the trigger, and nothing fires while no action is set.
 */
using System;
using UnityEngine;
using Action = System.Action;
using Object = UnityEngine.Object;

public class ReachZone : MonoBehaviour
{
    private Action onReach;
    private GameObject reachedObject;

    public void SetReachAction(Action onReach)
    {
        this.onReach = onReach;
    }

    public void ClearReachAction()
    {
        onReach = null;
    }

    private void OnTriggerEnter(Collider collider)
    {
        var go = collider.gameObject;

        if (go.GetComponentInParent<CarView>() != null)
        {
            if (onReach != null && reachedObject == null)
            {
                reachedObject = go;
                onReach();
                StartCoroutine(Finish(go.GetComponentInParent<CarView>().gameObject));
                GameManager.Instance.CarController.CurrentRccCarControllerV3.KillEngine();
            }
        }
    }

    System.Collections.IEnumerator Finish(GameObject car)
    {
        // WaitForSecondsRealtime is unaffected by Time.timeScale, so the delay holds even when the
        // game is paused or slowed.
        yield return new WaitForSecondsRealtime(0.5f);
        car.AddComponent<TutorialPosition>();
    }

    private void OnTriggerExit(Collider collider)
    {
        var go = collider.gameObject;

        if (go == reachedObject)
        {
            reachedObject = null;
        }
    }
}
