// Stand-in for the engine's Time: the clock the frame loop keeps.
namespace UnityEngine
{
    public static class Time
    {
        public static float time => Engine.CurrentTime;

        public static float deltaTime => Engine.DeltaTime;

        public static float fixedDeltaTime => 0.02f;
    }
}
