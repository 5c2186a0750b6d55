using UnityEngine;

public static class RandomUtils
{
    /// <summary>
    /// True with the given probability: 0 never, 1 always.
    /// </summary>
    public static bool Chance(float probability)
    {
        return Random.value < probability;
    }

    public static bool CoinToss()
    {
        return Random.value < 0.5f;
    }

    /// <summary>
    /// A random unit vector lying in the plane with this normal.
    /// </summary>
    public static Vector3 OnUnitCircleOnPlane(Vector3 normal)
    {
        normal = normal.normalized;
        Vector3 tangent = Perpendicular(normal);
        Vector3 bitangent = Vector3.Cross(normal, tangent);

        float angle = Random.Range(0f, 2f * Mathf.PI);
        return tangent * Mathf.Cos(angle) + bitangent * Mathf.Sin(angle);
    }

    /// <summary>
    /// A random unit vector at most angleDegrees away from direction, spread evenly over that cap
    /// of the unit sphere. An angle of 0 gives the direction itself.
    /// </summary>
    public static Vector3 OnUnitSphereCap(Vector3 direction, float angleDegrees)
    {
        direction = direction.normalized;
        Vector3 tangent = Perpendicular(direction);
        Vector3 bitangent = Vector3.Cross(direction, tangent);

        // Uniform on the cap: the cosine of the angle from the axis is uniform between cos(angle)
        // and 1.
        float cosTheta = Mathf.Lerp(Mathf.Cos(angleDegrees * Mathf.Deg2Rad), 1f, Random.value);
        float sinTheta = Mathf.Sqrt(Mathf.Max(0f, 1f - cosTheta * cosTheta));
        float phi = Random.Range(0f, 2f * Mathf.PI);

        return direction * cosTheta + (tangent * Mathf.Cos(phi) + bitangent * Mathf.Sin(phi)) * sinTheta;
    }

    private static Vector3 Perpendicular(Vector3 axis)
    {
        Vector3 perpendicular = Vector3.Cross(axis, Vector3.up);
        if (perpendicular.sqrMagnitude < 0.0001f)
        {
            perpendicular = Vector3.Cross(axis, Vector3.right);
        }
        return perpendicular.normalized;
    }
}
