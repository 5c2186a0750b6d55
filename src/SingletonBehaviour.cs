using UnityEngine;

/// <summary>
/// A behaviour with one live instance. Instance returns the registered one, else one found in the
/// scene, else a new GameObject carrying T.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    // Awake runs inside AddComponent and registers the new instance as well.
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// True while a live instance is registered. Unlike Instance, this never creates one.
    /// </summary>
    public static bool HasInstance => _instance != null;

    protected virtual void Awake()
    {
        _instance = (T)this;
    }
}
