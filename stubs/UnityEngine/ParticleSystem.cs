// Stands in for Unity's engine part ParticleSystem (keeps its settings and whether it plays; no particles are drawn).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField] bool m_EmissionEnabled = true;
        public Color startColor = Color.white;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float startLifetime = 5f;
        public float duration = 5f;
        public bool loop = true;
        public bool playOnAwake = true;
        public float time;

        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; ForChildren(withChildren, p => p.Play(false)); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; isPaused = false; ForChildren(withChildren, p => p.Stop(false)); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { isPlaying = false; isPaused = true; ForChildren(withChildren, p => p.Pause(false)); }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }
        /// <summary>
        /// Ignores count in this stub; Unity emits that many particles at once.
        /// </summary>
        public void Emit(int count) { }
        /// <summary>
        /// True only while playing in this stub; in Unity a paused or stopped system stays alive
        /// while it still has particles.
        /// </summary>
        public bool IsAlive() { return isPlaying; }

        // Moves the system on by t seconds and leaves it paused, as Unity's Simulate does.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            time = restart ? t : time + t;
            isPlaying = false;
            isPaused = true;
            ForChildren(withChildren, p => p.Simulate(t, false, restart));
        }

        void ForChildren(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren) return;
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
                if (p != this) action(p);
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.m_EmissionEnabled; } set { system.m_EmissionEnabled = value; } }
        }
    }
}
