using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A scene picked in the inspector, held by its name.
/// </summary>
[Serializable]
public class SceneReference
{
    [SerializeField]
    private string _sceneName;

    public string SceneName => _sceneName;

    public void Load(LoadSceneMode mode)
    {
        SceneManager.LoadScene(_sceneName, mode);
    }
}
