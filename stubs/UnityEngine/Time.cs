// Stand-in for Unity's Time: advances only when the host steps a frame (Engine.Step).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;

        public static float time => (float)timeD;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            timeD = 0;
            deltaTime = 0;
            frameCount = 0;
        }
    }
}
