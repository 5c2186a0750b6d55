using UnityEngine;

/// <summary>
/// An asset with one instance, loaded from Resources by the class's name the first time it is
/// asked for.
/// </summary>
public class ScriptableObjectSingleton<T> : ScriptableObject where T : ScriptableObjectSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<T>(typeof(T).Name);
            }
            return _instance;
        }
    }
}
