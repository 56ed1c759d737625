/*
 * Tuning part with only the default PartTuningCar behaviour.
 */
using UnityEngine;

public class PartCarBumper : PartTuningCar
{
}
