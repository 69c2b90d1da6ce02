// Stand-in for UnityEngine.Time: a clock that the frame loop advances by a fixed step.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Same as time here; Unity's fixedTime advances in whole fixedDeltaTime steps.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        /// <summary>
        /// Sums the frame steps, so it counts simulated time, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static int frameCount { get; private set; }
        public static int captureFramerate { get; set; }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        internal static float levelLoadTime;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0 ? 0 : value; }
        }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * scale;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            scale = 1;
            deltaTime = unscaledDeltaTime = time = unscaledTime = levelLoadTime = 0;
            frameCount = 0;
        }
    }
}
