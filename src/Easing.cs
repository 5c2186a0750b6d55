using UnityEngine;

public static class Easing
{
    /// <summary>
    /// Eases t, taken as 0 to 1, along the curve. Every curve gives 0 at 0 and 1 at 1.
    /// </summary>
    public static float Ease(float t, EasingType type)
    {
        t = Mathf.Clamp01(t);
        switch (type)
        {
            case EasingType.Cubic:
                return t * t * t;
            case EasingType.BackOut:
                // The standard back curve with overshoot constant 1.70158.
                const float overshoot = 1.70158f;
                float u = t - 1f;
                return 1f + (overshoot + 1f) * u * u * u + overshoot * u * u;
            default:
                return t;
        }
    }

    /// <summary>
    /// The point the eased t reaches from from to to. Overshooting curves go past to.
    /// </summary>
    public static Vector3 Ease(Vector3 from, Vector3 to, float t, EasingType type)
    {
        return from + (to - from) * Ease(t, type);
    }
}
