/*
 * Marks a waypoint in the navigation graph and reports when the player drives into its trigger.
 * NavigationController registers a callback and the player tag through SetPlayerReachedFunction
 * and removes it again with ClearReachedFunction. On entry the callback runs first, and then the
 * point records itself and the first point of the controller's current path in GameManager as
 * reset and look-at targets. currentPlayer blocks repeat reports until the same player leaves the
 * trigger.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NavPoint : MonoBehaviour {
    #region inspector properties

    /// <summary>
    /// Neighbours set in the inspector; PathFounder turns each entry into a weighted edge, so a
    /// link only goes one way unless the other point lists this one too.
    /// </summary>
    public List<NavPoint> navLinks;

    #endregion
    #region private properties

    private Action<NavPoint> onPlayerReached;
    private string playerTag;
    /// <summary>
    /// Player now inside the trigger, or null; it keeps the reach callback from firing again while
    /// the player stays inside.
    /// </summary>
    private GameObject currentPlayer;

    #endregion
    #region public methods

    public void SetPlayerReachedFunction(Action<NavPoint> playerReachedFunc, string playerTag) {
        onPlayerReached = playerReachedFunc;
        this.playerTag = playerTag;
    }

    public void ClearReachedFunction() {
        onPlayerReached = null;
    }

    #endregion
    #region unity methods

    private void OnTriggerEnter(Collider collider) {
        GameObject otherObject = collider.gameObject;
        // All three must hold: the tag matches, a callback is registered, and no player is already
        // counted as inside.
        if (otherObject.CompareTag(playerTag) 
                    && onPlayerReached != null
                    && currentPlayer == null) {
            // The callback runs before the path is read below, so currentPath[0] is already the
            // next point after this one. If the callback ended tracking, the path is empty and the
            // look-at target becomes null.
            onPlayerReached(this);
            currentPlayer = collider.gameObject;
            GameManager.Instance.PointReset = gameObject;
            if(Singleton<NavigationController>.Instance.currentPath != null && Singleton<NavigationController>.Instance.currentPath.Count > 0) {
                GameManager.Instance.PointToLookAtReset = Singleton<NavigationController>.Instance.currentPath[0].gameObject;
                GameManager.Instance.isNeedLookToPoint = true;
            }
            else {
                GameManager.Instance.PointToLookAtReset = null;
                GameManager.Instance.isNeedLookToPoint = true;
            }
        }
    }

    private void OnTriggerExit(Collider collider) {
        GameObject otherObject = collider.gameObject;
        // Only the object that set currentPlayer clears it, so another collider leaving does not
        // re-arm the point.
        if (currentPlayer == otherObject) {
            currentPlayer = null;
        }
    }

    #endregion

}
