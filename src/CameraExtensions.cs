using UnityEngine;

public static class CameraExtensions
{
    /// <summary>
    /// A ray from the camera along its view direction.
    /// </summary>
    public static Ray GetForwardRay(this Camera camera)
    {
        return new Ray(camera.transform.position, camera.transform.forward);
    }
}
