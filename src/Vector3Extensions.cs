using UnityEngine;

public static class Vector3Extensions
{
    public static Vector3 WithY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, y, vector.z);
    }

    public static Vector3 PlusY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, vector.y + y, vector.z);
    }

    /// <summary>
    /// The offset from this point to the other: other - this.
    /// </summary>
    public static Vector3 To(this Vector3 from, Vector3 to)
    {
        return to - from;
    }

    /// <summary>
    /// Each part rounded to the nearest whole number.
    /// </summary>
    public static Vector3 Rounded(this Vector3 vector)
    {
        return new Vector3(Mathf.Round(vector.x), Mathf.Round(vector.y), Mathf.Round(vector.z));
    }

    /// <summary>
    /// The horizontal part as a 2D vector: (x, z).
    /// </summary>
    public static Vector2 ToVector2XZ(this Vector3 vector)
    {
        return new Vector2(vector.x, vector.z);
    }

    /// <summary>
    /// See MathUtils.Approach: a frame-rate independent move toward the target.
    /// </summary>
    public static Vector3 Approach(this Vector3 current, Vector3 target, float rate)
    {
        return MathUtils.Approach(current, target, rate);
    }
}
