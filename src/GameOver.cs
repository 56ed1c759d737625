/*
 * Checks whether an object entering its trigger is tagged Player.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
           
        }
    }
}
