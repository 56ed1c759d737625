// Stand-in for UnityEngine.ParticleSystem (Unity engine): nothing is emitted; the settings are kept.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float emissionRate = 10f;
        public float startSpeed = 5f;
        public float startSize = 1f;
    }
}
