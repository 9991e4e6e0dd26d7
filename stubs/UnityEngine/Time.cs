// Stand-in for UnityEngine.Time: the clock of the frame loop, advanced by PlayerLoop.Frame.
namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;

        // Game time in seconds since start (scaled by timeScale).
        public static float time { get; internal set; }

        // Scaled length of the last frame, in seconds.
        public static float deltaTime { get; internal set; }

        // Number of frames run so far.
        public static int frameCount { get; internal set; }

        // Unscaled seconds since start (the sum of the frame lengths given to PlayerLoop.Frame).
        public static float realtimeSinceStartup { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }
    }
}
