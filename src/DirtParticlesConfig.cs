/*
 * An asset whose entries pair an OffroadCarController tide type with a ParticleSystem; nothing
 * here stops two entries from sharing a type.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DirtParticlesConfig", menuName = "Configs/Dirt/DirtParticlesConfig")]
public class DirtParticlesConfig : ScriptableObject
{
    public WheelParticle[] particles;
}

[System.Serializable]
public class WheelParticle {
    public OffroadCarController.TideType type;
    public ParticleSystem particle;
}
