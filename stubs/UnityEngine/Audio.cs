// Stand-in for UnityEngine.AudioSource and AudioClip (Unity engine): nothing is played; a source
// keeps its settings and whether it was told to play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (isActiveAndEnabled) isPlaying = true;
        }

        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
    }
}
