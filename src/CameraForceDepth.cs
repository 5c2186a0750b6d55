/*
 * Copies the serialized depthTextureMode onto the attached camera from both Awake and OnValidate,
 * so edits made in the inspector take effect at once, and logs only when the camera's mode
 * actually changes.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraForceDepth : MonoBehaviour
{
    public DepthTextureMode depthTextureMode;

    [SerializeField] [HideInInspector]
    Camera thisCamera;

    void Awake()
    {
        SetDepthTextureMode();
    }

    [ContextMenu("Set Depth Texture Mode")]
    void SetDepthTextureMode()
    {
        // The camera is looked up lazily because OnValidate can be called in the editor when Awake
        // has not yet run.
        if(thisCamera == null)
        {
            thisCamera = GetComponent<Camera>();
        }

        if (thisCamera == null) return;

        if (thisCamera.depthTextureMode != depthTextureMode)
        {
            thisCamera.depthTextureMode = depthTextureMode;
            Debug.Log("Depth Texture Mode = " + thisCamera.depthTextureMode);
        }
    }

    void OnValidate()
    {
        SetDepthTextureMode();
    }
}
