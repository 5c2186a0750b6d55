// Stand-in for the engine's scene management: scenes are built by the host's registered builders.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        private readonly int _handle;

        internal Scene(int handle)
        {
            _handle = handle;
        }

        public string name => Engine.SceneName(_handle);

        public bool isLoaded => _handle != 0 && (_handle == Engine.PersistentSceneHandle || _handle == Engine.SceneHandle);
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(Engine.SceneHandle);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestSceneLoad(sceneName);
        }

        /// <summary>Every load replaces the scene: the scripts only load in Single mode.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.RequestSceneLoad(sceneName);
        }
    }
}
