/*
 * Holds single-bit LayerMask values, one per named layer, for building physics and raycast masks.
 */
using UnityEngine;

public static class LayerMasks
{
    public static readonly LayerMask ALL_LAYERS = ~0;
    public static readonly LayerMask NO_LAYERS = ~ALL_LAYERS;
    
    /// <summary>
    /// Each value is 1 shifted by the layer index, e.g. World is 256 = 1 &lt;&lt; 8 and Trigger is
    /// 4194304 = 1 &lt;&lt; 22. Their int values combine with |; for example, World | Prop gives
    /// 768.
    /// </summary>
    public static readonly LayerMask Default = 1;
    public static readonly LayerMask TransparentFX = 2;
    public static readonly LayerMask IgnoreRaycast = 4;
    public static readonly LayerMask Water = 16;
    public static readonly LayerMask UI = 32;
    public static readonly LayerMask World = 256;
    public static readonly LayerMask Prop = 512;
    public static readonly LayerMask Player = 1024;
    public static readonly LayerMask Enemy = 2048;
    public static readonly LayerMask PlayerHitbox = 4096;
    public static readonly LayerMask PlayerWeapon = 8192;
    public static readonly LayerMask Projectile = 16384;
    public static readonly LayerMask PropNonColliding = 32768;
    public static readonly LayerMask Roof = 65536;
    public static readonly LayerMask Blood = 131072;
    public static readonly LayerMask Effect = 262144;
    public static readonly LayerMask EnemyHitbox = 524288;
    public static readonly LayerMask DiegeticUI = 1048576;
    public static readonly LayerMask PostProcess = 2097152;
    public static readonly LayerMask Trigger = 4194304;
}
