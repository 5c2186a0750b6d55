/*
 * Gives a copy of a 2D vector with y replaced.
 */
using UnityEngine;

public static class Vector2Extensions
{
    public static Vector2 WithY(this Vector2 vector, float y)
    {
        return new Vector2(vector.x, y);
    }
}
