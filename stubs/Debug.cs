// Stand-in for the engine's Debug: log lines printed to the host's output.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Out.WriteLine("log: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Out.WriteLine("error: " + message);
        }
    }
}
