// Stands in for Unity's engine part AudioSource, AudioClip and AudioListener (sound keeps its state; nothing is heard).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length;
        public int frequency = 44100;
        public int channels = 2;

        public int samples { get { return (int)(length * frequency); } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;
        public int priority = 128;

        public bool isPlaying { get; private set; }

        // The clips PlayOneShot was asked for, latest last, and the volume of each.
        public System.Collections.Generic.List<AudioClip> oneShots = new System.Collections.Generic.List<AudioClip>();
        public System.Collections.Generic.List<float> oneShotVolumes = new System.Collections.Generic.List<float>();

        public void Play() { isPlaying = clip != null; time = 0f; }
        /// <summary>
        /// The delay is ignored and playback counts as started at once, unlike Unity, which starts
        /// after the delay.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); oneShotVolumes.Add(volume * volumeScale); }

        /// <summary>
        /// This does nothing in this stub; Unity plays the clip from a temporary object at the
        /// position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
