using UnityEngine;

public static class MathUtils
{
    /// <summary>
    /// Sine moved into the range 0 to 1: 0.5 at x = 0, 1 at π/2.
    /// </summary>
    public static float NormalizedSin(float x)
    {
        return (Mathf.Sin(x) + 1f) * 0.5f;
    }

    /// <summary>
    /// Linear volume to decibels: 1 gives 0 dB, 0.5 about -6 dB. Silence and anything quieter than
    /// -80 dB give -80, the mixer's floor.
    /// </summary>
    public static float LinearToDecibel(float linear)
    {
        if (linear <= 0f)
        {
            return -80f;
        }
        return Mathf.Max(20f * Mathf.Log10(linear), -80f);
    }

    /// <summary>
    /// Moves current toward target by the fraction 1 - e^(-rate·dt) of the gap, so the motion is
    /// the same whatever the frame rate.
    /// </summary>
    public static Vector3 Approach(Vector3 current, Vector3 target, float rate)
    {
        return Vector3.Lerp(current, target, 1f - Mathf.Exp(-rate * Time.deltaTime));
    }

    /// <summary>
    /// Wraps value into min..max, both included: Wrap(256, 0, 255) gives 0, Wrap(-1, 0, 255) gives
    /// 255.
    /// </summary>
    public static int Wrap(int value, int min, int max)
    {
        int range = max - min + 1;
        int offset = (value - min) % range;
        if (offset < 0)
        {
            offset += range;
        }
        return min + offset;
    }

    /// <summary>
    /// Whether the two segments cross. With includeEnds false, segments that only touch at an end
    /// do not count. Parallel segments never count.
    /// </summary>
    public static bool LineSegmentsIntersect(Line2 a, Line2 b, bool includeEnds)
    {
        Vector2 r = a.End - a.Start;
        Vector2 s = b.End - b.Start;
        float denominator = Cross(r, s);
        if (denominator == 0f)
        {
            return false;
        }

        Vector2 startOffset = b.Start - a.Start;
        // Where the crossing lies along each segment, 0 at its start and 1 at its end.
        float t = Cross(startOffset, s) / denominator;
        float u = Cross(startOffset, r) / denominator;

        if (includeEnds)
        {
            return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
        }
        return t > 0f && t < 1f && u > 0f && u < 1f;
    }

    private static float Cross(Vector2 a, Vector2 b)
    {
        return a.x * b.y - a.y * b.x;
    }
}
