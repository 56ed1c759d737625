// Stand-in for UnityEngine.AudioSource and AudioClip (Unity engine): nothing is played; a source
// keeps its settings.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;

        public void Play() { }

        public void Stop() { }
    }

    public class AudioClip : Object
    {
    }
}
