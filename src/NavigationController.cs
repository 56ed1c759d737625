/*
 * Plans and follows a route across NavPoint waypoints and drives an on-screen arrow toward the
 * next one. StartTracking rebuilds the PathFounder graph from every NavPoint in the scene, joins
 * the shortest paths between each pair of consecutive requested points, and registers
 * OnReachedPoint on every point. Each reach then trims or replans currentPath and retargets the
 * arrow, until the last point ends tracking. EndTracking destroys the arrow and marker and
 * unregisters the callbacks. The StartTrackingFree overloads first snap arbitrary transforms to
 * their nearest NavPoint.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NavigationController : Singleton<NavigationController> {

    #region inspector properties

    [SerializeField]
    private NavPoint[] navPoints;
    [SerializeField]
    private GameObject markerPrefab;
    [SerializeField]
    private GameObject arrowPrefab;
    public NavPoint[] debugPath;

    #endregion
    #region private properties

    private GameObject currentMarker;
    private PathFounder pathFounder = new PathFounder();
    /// <summary>
    /// Remaining route. Element 0 is always the point the arrow aims at, and NavPoint also reads it
    /// for its look-at reset.
    /// </summary>
    public List<NavPoint> currentPath = new List<NavPoint>();
    public List<NavPoint> debugPathPoints = new List<NavPoint>();
    [HideInInspector]
    public GameObject arrow;

    bool flag=false;

    [SerializeField]
    bool isNeedUseThis= true;

    #endregion
    #region public methods

    public void StartTrackingFree(Transform startPoint, Transform finishPoint) {
        List<NavPoint> startList = new List<NavPoint>();
        startList.Add(GetNearPoint(startPoint));
        startList.Add(GetNearPoint(finishPoint));
        // Snaps both transforms to their nearest NavPoint. If both map to the same point, the path
        // is just that one point.
        StartTracking(startList);
    }

    public void StartTrackingFree(List<Transform> pathFreePoints) {
        List<NavPoint> pathPoints = new List<NavPoint>();
        foreach (var freePoint in pathFreePoints) {
            pathPoints.Add(GetNearPoint(freePoint));
        }
        StartTracking(pathPoints);
    }

    public void StartTracking(List<NavPoint> pathPoints) {
        // Uses every NavPoint in the scene, not only this object's children, so the graph and the
        // callbacks cover the whole scene.
        navPoints = FindObjectsOfType<NavPoint>();
        pathFounder.RefreshGraph(navPoints);
        currentPath = new List<NavPoint>();

        List<NavPoint> pointsPath;

        // Joins segment paths end to end. For example, segments [A,B,C] and [C,D] give [A,B] +
        // [C,D] = [A,B,C,D]: every segment but the last drops its final point, because the next
        // segment starts with it.
        for (int i = 1; i < pathPoints.Count; i++) {

            pathFounder.FoundPath(pathPoints[i - 1], pathPoints[i], out pointsPath);
            // If any segment has no route, the whole plan is dropped and tracking does not start.
            if (pointsPath == null) {
                currentPath = null;
                break;
            }
            currentPath.AddRange(pointsPath.GetRange(0, pointsPath.Count - ((i == pathPoints.Count - 1) ? 0 : 1)));
        }

        if (currentPath == null) {
            Debug.LogError("Navigation tracking not avaliable! Read debug logs for more info.");
            return;
        }

        foreach (var navPoint in navPoints)
        {
            navPoint.SetPlayerReachedFunction(OnReachedPoint, "Player");
        }

        UpdateHelper();
        UpdateArrow();
    }

    public void EndTracking() {
        if(currentMarker != null) {
            Destroy(currentMarker);
        }
        
        if(arrow != null) {
            Destroy(arrow);
        }

        if (currentPath != null) {
            currentPath.Clear();
        }

        // Unregisters the callbacks on the same array StartTracking registered them on, so the
        // points stop reporting until the next start.
        foreach (var navPoint in navPoints)
        {
            navPoint.ClearReachedFunction();
        }

    }

    #endregion
    #region unity methods

    private void Awake() {
        navPoints = GetComponentsInChildren<NavPoint>();
    }

    private void Start() {
        flag = true;
        if (isNeedUseThis) {
            // Builds the graph from the child points found in Awake. StartTracking rebuilds it
            // anyway from the whole scene.
            pathFounder.RefreshGraph(navPoints);
        }
    }

    #endregion
    #region private methods

    private void UpdateHelper() {
    }

    private void UpdateArrow() {
        if (arrow == null) {
            // Creates the arrow only once. Later calls only retarget it.
            arrow = Instantiate(arrowPrefab);
            // worldPositionStays false keeps the prefab's local offset under the camera. The next
            // line then moves it one unit down in world space.
            arrow.transform.SetParent(Camera.main.transform, false);
            arrow.transform.position = arrow.transform.position + Vector3.down;
        }

        if (arrow != null && currentPath != null && currentPath.Count > 0) {
            arrow.GetComponent<NavigationArrow>().UpdateTarget(currentPath[0].transform);
            if (flag) {
                flag = false;
            }
        }

    }

    private void OnReachedPoint(NavPoint point) {
        // Reaching the final point ends tracking and clears all callbacks.
        if (point == currentPath.Last()) {
            Debug.Log("Reached to destination point! End tracking.");
            EndTracking();
        }
        else {
            int pointIndex = currentPath.FindIndex(
                navPoint => navPoint == point);
            
            // The point is off the planned route, so the route is replanned from here to the
            // original destination. The first element is removed because it is the point just
            // reached. If no new route is found, the old path is kept.
            if (pointIndex == -1) {
                List<NavPoint> newPath;
                pathFounder.FoundPath(point, currentPath.Last(), out newPath);
                if (newPath != null) {
                    currentPath = newPath;
                    currentPath.RemoveAt(0);
                }
            }
            else {
                // Drops every point up to and including the reached one. For example, with
                // [A,B,C,D] and B reached (index 1), RemoveRange(0,2) leaves [C,D], so the arrow
                // turns to C.
                if (currentPath.Count > 1) {
                    currentPath.RemoveRange(0, pointIndex + 1);
                }
            }
            
            UpdateHelper();
            UpdateArrow();
        }
    }

    /// <summary>
    /// Linear scan for the closest point by straight-line distance. On ties the earlier point wins,
    /// and it returns null when there are no points at all.
    /// </summary>
    private NavPoint GetNearPoint(Transform currentTransform) {
        NavPoint foundPoint = null;
        float minDistance = float.MaxValue;

        if (navPoints == null || navPoints.Length == 0) {
            navPoints = GetComponentsInChildren<NavPoint>();
        }
        foreach(NavPoint point in navPoints) {
            float pointDistance = Vector3.Distance(currentTransform.position, point.transform.position);
            if (pointDistance < minDistance) {
                minDistance = pointDistance;
                foundPoint = point;
            }
        }

        return foundPoint;
    }

    #endregion
}
