using UnityEngine;

public static class Runtime
{
    /// <summary>
    /// True when running inside the editor rather than as a build.
    /// </summary>
    public static bool IsEditor => Application.isEditor;
}
