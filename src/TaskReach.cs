/*
 * Task that advances one step a second after the player enters its reach zone, with the navigation
 * arrow pointing at the zone.
 */
using UnityEngine;

public class TaskReach : Task
{
    [Header("Reach Zone")]
    [SerializeField] protected ReachZone reachZone;

    protected override void OnStart()
    {
        if (reachZone != null)
        {
            reachZone.SetReachAction(OnReachZone);

            CreatePathTo(reachZone.transform);
        }
            
    }
    protected override void OnFinish()
    {
        Singleton<NavigationController>.Instance.EndTracking();

        reachZone.ClearReachAction();
    }

    public void OnReachZone()
    {
        Invoke("NextStep", 1);
    }
}
