/*
 * Holds one fixed LayerMask per layer name, matching the names in LayerMasks, written as raw
 * signed integer literals; several layers share identical literals.
 */
using UnityEngine;

public static class CollisionMatrix
{
    /// <summary>
    /// ~0 sets every bit, so the mask covers all 32 layers; NO_LAYERS inverts it to 0 and matches
    /// nothing.
    /// </summary>
    public static readonly LayerMask ALL_LAYERS = ~0;
    public static readonly LayerMask NO_LAYERS = ~ALL_LAYERS;
    
    /// <summary>
    /// These values are not derived from LayerMasks, so any change to a layer's settings must be
    /// copied into these literals by hand.
    /// </summary>
    public static readonly LayerMask DefaultCollisionMask = -8388408;
    public static readonly LayerMask TransparentFXCollisionMask = -8388408;
    public static readonly LayerMask IgnoreRaycastCollisionMask = -8388408;
    public static readonly LayerMask WaterCollisionMask = -1;
    public static readonly LayerMask UICollisionMask = -8388408;
    public static readonly LayerMask WorldCollisionMask = -8388408;
    public static readonly LayerMask PropCollisionMask = -1;
    public static readonly LayerMask PlayerCollisionMask = -1;
    public static readonly LayerMask EnemyCollisionMask = -8007736;
    public static readonly LayerMask PlayerHitboxCollisionMask = -8007736;
    public static readonly LayerMask PlayerWeaponCollisionMask = -4111416;
    public static readonly LayerMask ProjectileCollisionMask = -8008760;
    public static readonly LayerMask PropNonCollidingCollisionMask = -8372024;
    public static readonly LayerMask RoofCollisionMask = -8388408;
    public static readonly LayerMask BloodCollisionMask = -7741496;
    public static readonly LayerMask EffectCollisionMask = -8270904;
    public static readonly LayerMask EnemyHitboxCollisionMask = -8007736;
    public static readonly LayerMask DiegeticUICollisionMask = -8388408;
    public static readonly LayerMask PostProcessCollisionMask = -8320056;
    public static readonly LayerMask TriggerCollisionMask = -8372024;
}
