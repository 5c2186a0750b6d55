using UnityEngine;

/// <summary>
/// A 2D line segment.
/// </summary>
public struct Line2
{
    public Vector2 Start { get; }
    public Vector2 End { get; }

    public Line2(Vector2 start, Vector2 end)
    {
        Start = start;
        End = end;
    }
}
