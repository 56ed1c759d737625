/*
 * Init sets the assigned material to the configured color, for every renderer using that material.
 */
using UnityEngine;

public class PartCarColor : PartTuningCar
{
    [SerializeField] private Material _colorCarMaterial;
    [SerializeField] private Color _changeColor;

    public override void Init()
    {
        _colorCarMaterial.color = _changeColor;
    }
}
