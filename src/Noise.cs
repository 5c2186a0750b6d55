using UnityEngine;

/// <summary>
/// Smooth one-dimensional gradient noise.
/// </summary>
public static class Noise
{
    /// <summary>
    /// Gradient noise in -1 to 1: 0 at every whole number, changing smoothly in between, and the
    /// same for the same x every time.
    /// </summary>
    public static float GetPerlin(float x)
    {
        int cell = Mathf.FloorToInt(x);
        float t = x - cell;

        // Each whole number gets a slope; the value between two of them blends their lines.
        float fromLeft = Gradient(cell) * t;
        float fromRight = Gradient(cell + 1) * (t - 1f);
        float fade = t * t * t * (t * (t * 6f - 15f) + 10f);

        // Two unit slopes meet at most 0.5 apart from zero, so the result is doubled to reach 1.
        return Mathf.Clamp(Mathf.Lerp(fromLeft, fromRight, fade) * 2f, -1f, 1f);
    }

    /// <summary>
    /// A slope in -1 to 1 picked by hashing the whole number.
    /// </summary>
    private static float Gradient(int cell)
    {
        uint hash = (uint)cell;
        hash ^= hash >> 16;
        hash *= 0x7feb352d;
        hash ^= hash >> 15;
        hash *= 0x846ca68b;
        hash ^= hash >> 16;
        return (hash & 0xffff) / 32767.5f - 1f;
    }
}
