/*
 * Turns a pointer object toward a target transform each frame. It levels the pointer, turns it on
 * the horizontal plane at a limited speed, and then tips it by a fixed angle. NavigationController
 * sets the target with UpdateTarget, and nothing turns while the target is null.
 */
using UnityEngine;

public class NavigationArrow : MonoBehaviour {
    #region properties

    private Transform currentTarget;

    #endregion
    #region public methods

    public void UpdateTarget(Transform newTarget) {
        currentTarget = newTarget;
    }

    #endregion
    #region unity methods

    private void Update() {

        if (currentTarget != null) {
            // Brings the local up axis back to world up, which also undoes the tilt added at the
            // end of the previous frame.
            transform.rotation = Quaternion.FromToRotation(transform.up, Vector3.up) * transform.rotation;
        }

        if (currentTarget != null) {
            // Drops the height difference so the turn is only around the vertical axis.
            Vector3 direction = Vector3.ProjectOnPlane((currentTarget.transform.position - transform.position), Vector3.up);
            direction.Normalize();
            var targetRotation = Quaternion.FromToRotation(transform.forward, direction) * transform.rotation;
            
            // Turns at most 80 degrees per second toward the target. At 60 fps that is about 1.33
            // degrees per frame.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, Time.deltaTime * 80f);
        }

        if (currentTarget != null) {
            

            // Multiplying on the right tilts about the arrow's own x axis. The negative angle
            // raises its nose 10 degrees.
            transform.rotation *= Quaternion.AngleAxis(-10, Vector3.right);
        }
    }

    #endregion
}
