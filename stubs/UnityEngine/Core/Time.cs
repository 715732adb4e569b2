// Stand-in for UnityEngine: Time (scaled and unscaled frame time, fixed step), advanced by the player loop.
namespace UnityEngine
{
    public static class Time
    {
        static float scaledTime, scaledDelta;
        static float timeScaleValue = 1f;
        internal static float fixedTime;
        internal static bool inFixedStep;

        /// <summary>Scaled seconds since start; inside FixedUpdate, the fixed-step time.</summary>
        public static float time => inFixedStep ? fixedTime : scaledTime;

        /// <summary>Scaled seconds of this frame; inside FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : scaledDelta;

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return timeScaleValue; }
            set { timeScaleValue = value < 0f ? 0f : value; }
        }

        /// <summary>Starts a frame of dt unscaled seconds.</summary>
        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            scaledDelta = dt * timeScaleValue;
            scaledTime += scaledDelta;
        }

        internal static void Reset()
        {
            scaledTime = scaledDelta = fixedTime = 0f;
            unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            timeScaleValue = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            inFixedStep = false;
        }
    }
}
