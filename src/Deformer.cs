/*
 * Put on each wheel of the car (DirtChecker.Init): the wheel presses ruts of its radius into the
 * Deformable ground under it.
 */
using UnityEngine;

public class Deformer : MonoBehaviour
{
    public float Radius = 0.5f;
}
