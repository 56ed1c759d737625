/*
 * Nearly stops the player's car while it stays in a swamp trigger.
 */
using UnityEngine;

public class SwampPosition : MonoBehaviour
{
    private Rigidbody carPlayerRigidbody;

    void Start(){
   

    }
    void OnTriggerStay(Collider other){
        if (other.tag == "Player" && carPlayerRigidbody) {
            // Scales velocity by 0.001 on every physics step while a Player-tagged collider stays
            // inside, and only when a rigidbody reference is set.
            carPlayerRigidbody.velocity *= 0.001f;
        }
    }
}
