// Stands in for Unity's engine part Time (a fixed step of 1/30 s per frame, scaled by timeScale; the real-time clock unscaled).
namespace UnityEngine
{
    public static class Time
    {
        public const float step = 1f / 30f;

        internal static double scaledClock;
        internal static double unscaledClock;
        internal static double levelLoadClock;
        static float scale = 1f;

        public static float time { get { return (float)scaledClock; } }
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get { return (float)unscaledClock; } }
        public static float unscaledDeltaTime { get { return step; } }
        public static float realtimeSinceStartup { get { return (float)unscaledClock; } }
        public static float timeSinceLevelLoad { get { return (float)(scaledClock - levelLoadClock); } }
        public static float fixedDeltaTime { get; set; }
        public static float fixedTime { get { return (float)scaledClock; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        static Time() { Reset(); }

        /// <summary>
        /// The clocks move only here, by a fixed 1/30 s per call; Unity's clocks,
        /// realtimeSinceStartup included, follow real elapsed time.
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            unscaledClock += step;
            deltaTime = step * scale;
            scaledClock += deltaTime;
        }

        internal static void Reset()
        {
            scaledClock = unscaledClock = levelLoadClock = 0;
            scale = 1f;
            deltaTime = step;
            fixedDeltaTime = step;
            frameCount = 0;
        }
    }
}
