/*
 * Turns this object about its vertical axis. Outside the garage it spins continuously at speed
 * degrees per second, so at 30 one full turn takes 12 seconds. In the garage it eases toward a
 * fixed yaw of -75 degrees.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public float speed;

    Quaternion rightTurn;

    public bool inGarage;

    public void InGarage(bool inGarage)
    {
        this.inGarage = inGarage;

        if (inGarage)
            speed = 70;
        else
            speed = 30;
    }

    void Update()
    {
        if (!inGarage)
        {
            rightTurn = Quaternion.Euler(0, Time.deltaTime * speed, 0);
            transform.rotation = transform.rotation * rightTurn;
        }
        else
        {
            Quaternion garageRotation = Quaternion.Euler(0, -75f, 0);
            transform.rotation = Quaternion.Slerp(transform.rotation, garageRotation, Time.deltaTime * 5);
        }
    }
}
