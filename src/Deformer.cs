/*
 * Put on each wheel of the car (DirtChecker.Init): the wheel presses ruts into the Deformable
 * ground under it.
 */
using UnityEngine;

public class Deformer : MonoBehaviour
{
}
