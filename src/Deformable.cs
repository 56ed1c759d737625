/*
 * Soft ground (mud, snow) that keeps the ruts of the wheels. InitDeformers gathers the deformers
 * of the scene; the car calls it once its wheels have theirs.
 */
using UnityEngine;

public class Deformable : MonoBehaviour
{
    private static Deformer[] _deformers = new Deformer[0];

    public static void InitDeformers()
    {
        _deformers = FindObjectsOfType<Deformer>();
    }
}
