/*
 * Hides this object's MeshRenderer while a Player-tagged collider is inside its trigger and shows
 * it again on exit; the renderer is cached in Start.
 */
using UnityEngine;

public class PlayerCloseToTarget : MonoBehaviour
{
    MeshRenderer mesh;
    void Start()
    {
        mesh = GetComponent<MeshRenderer>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            mesh.enabled = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            mesh.enabled = true;
        }
    }
}
