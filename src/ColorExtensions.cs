/*
 * Returns a new colour that keeps red, green and blue but replaces alpha.
 */
using UnityEngine;

public static class ColorExtensions
{
    public static Color WithAlpha(this Color colour, float alpha)
    {
        return new Color(colour.r, colour.g, colour.b, alpha);
    }
}
