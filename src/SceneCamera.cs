/*
 * Lets this scene camera render only while there is no local player, checked every frame.
 */
using UnityEngine;

public class SceneCamera : SingletonBehaviour<SceneCamera>
{
    private Camera _camera;

    public Camera Camera => _camera;

    protected override void Awake()
    {
        base.Awake();
        _camera = GetComponent<Camera>();
    }

    private void Update()
    {
        _camera.enabled = PlayerManager.LocalPlayer == null;
    }
}
