using UnityEngine;

public static class QuaternionExtensions
{
    /// <summary>
    /// Turns current toward target by the fraction 1 - e^(-rate·dt) of the angle between them, so
    /// the turn is the same whatever the frame rate.
    /// </summary>
    public static Quaternion SlerpApproach(this Quaternion current, Quaternion target, float rate)
    {
        return Quaternion.Slerp(current, target, 1f - Mathf.Exp(-rate * Time.deltaTime));
    }

    /// <summary>
    /// The rotation that takes other to this one: this · other⁻¹.
    /// </summary>
    public static Quaternion SubtractRotation(this Quaternion rotation, Quaternion other)
    {
        return rotation * Quaternion.Inverse(other);
    }
}
