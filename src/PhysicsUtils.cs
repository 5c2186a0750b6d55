/*
 * Maps a physics layer index to the mask of layers it collides with, read from the fixed masks in
 * CollisionMatrix; the lookup is one switch and keeps no state.
 */
using UnityEngine;

public static class PhysicsUtils
{
    /// <summary>
    /// The layers this layer collides with, from CollisionMatrix. A layer the project does not
    /// name collides with every layer.
    /// </summary>
    public static LayerMask GetCollisionMatrixMask(int layer)
    {
        // Cases match raw indices, so a layer added or moved in the project needs its case here,
        // or it quietly takes the default.
        switch (layer)
        {
            // Indices 0, 1, 2, 4 and 5 are the engine's built-in layers.
            case 0: return CollisionMatrix.DefaultCollisionMask;
            case 1: return CollisionMatrix.TransparentFXCollisionMask;
            case 2: return CollisionMatrix.IgnoreRaycastCollisionMask;
            case 4: return CollisionMatrix.WaterCollisionMask;
            case 5: return CollisionMatrix.UICollisionMask;
            case 8: return CollisionMatrix.WorldCollisionMask;
            case 9: return CollisionMatrix.PropCollisionMask;
            case 10: return CollisionMatrix.PlayerCollisionMask;
            case 11: return CollisionMatrix.EnemyCollisionMask;
            case 12: return CollisionMatrix.PlayerHitboxCollisionMask;
            case 13: return CollisionMatrix.PlayerWeaponCollisionMask;
            case 14: return CollisionMatrix.ProjectileCollisionMask;
            case 15: return CollisionMatrix.PropNonCollidingCollisionMask;
            case 16: return CollisionMatrix.RoofCollisionMask;
            case 17: return CollisionMatrix.BloodCollisionMask;
            case 18: return CollisionMatrix.EffectCollisionMask;
            case 19: return CollisionMatrix.EnemyHitboxCollisionMask;
            case 20: return CollisionMatrix.DiegeticUICollisionMask;
            case 21: return CollisionMatrix.PostProcessCollisionMask;
            case 22: return CollisionMatrix.TriggerCollisionMask;
            // Reached by 3, 6, 7, 23 to 31 and out-of-range values such as -1 or 32.
            default: return CollisionMatrix.ALL_LAYERS;
        }
    }
}
