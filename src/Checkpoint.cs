/*
 * On the first trigger entry by a collider tagged Player, this activates the configured next
 * target and deactivates its own object.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class Checkpoint : MonoBehaviour
{
    [SerializeField]
    Transform newTarget;

    private bool reached;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !reached)
        {
            reached = true;
            newTarget.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
