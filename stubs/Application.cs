// Stand-in for the engine's Application: this runs as a build, and quitting stops the host.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => false;

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}
