using UnityEngine;

/// <summary>
/// A capsule from Start along Direction for Length, with rounded ends of Radius.
/// </summary>
public struct Capsule3
{
    private readonly Vector3 _start;

    public Vector3 Direction { get; }
    public float Length { get; }
    public float Radius { get; }

    /// <summary>
    /// The centre of the start cap's sphere: Start moved Radius along Direction.
    /// </summary>
    public Vector3 InnerStartPoint => _start + Direction * Radius;

    public Capsule3(Vector3 start, Vector3 direction, float length, float radius)
    {
        _start = start;
        Direction = direction.normalized;
        Length = length;
        Radius = radius;
    }

    /// <summary>
    /// The capsule points along the rotation's forward.
    /// </summary>
    public Capsule3(Vector3 start, Quaternion rotation, float length, float radius)
        : this(start, rotation * Vector3.forward, length, radius)
    {
    }
}
