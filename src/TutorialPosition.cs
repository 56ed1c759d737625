/*
 * Holds its object still by zeroing its Rigidbody's velocity every frame. If the object has no
 * Rigidbody, the component removes itself in Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class TutorialPosition : MonoBehaviour
{
    private Rigidbody rb;
    public void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
        if (rb == null)
        {
            Destroy(this);
        }
    }

    void Update()
    {
        if(rb)
         rb.velocity = Vector3.zero;
    }
}
