using UnityEngine;

/// <summary>
/// A cylinder around Center, its Height running along the rotation's up axis.
/// </summary>
public struct Cylinder3
{
    public Vector3 Center { get; }
    public Quaternion Rotation { get; }
    public float Height { get; }
    public float Radius { get; }

    public Cylinder3(Vector3 center, Quaternion rotation, float height, float radius)
    {
        Center = center;
        Rotation = rotation;
        Height = height;
        Radius = radius;
    }
}
