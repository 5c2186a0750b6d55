// Stand-in for the engine's Cursor: holds visibility and lock state.
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible = true;

        public static CursorLockMode lockState = CursorLockMode.None;
    }
}
