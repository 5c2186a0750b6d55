using UnityEngine;

public static class LayerMaskExtensions
{
    /// <summary>
    /// This mask with the given layer indices added.
    /// </summary>
    public static LayerMask With(this LayerMask mask, params int[] layers)
    {
        int value = mask;
        for (int i = 0; i < layers.Length; i++)
        {
            value |= 1 << layers[i];
        }
        return value;
    }

    public static bool Contains(this LayerMask mask, int layer)
    {
        return (mask & (1 << layer)) != 0;
    }
}
