/*
 * Builds a one-barrel scene with TestScene, holding an effect prefab and two sounds, and checks
 * two things. Two 0.4 hits, 0.8 in all and under the 1 max health, still leave the barrel dead.
 * Its CreateEffectOnDeath spawns exactly one effect clone.
 */
using UnityEngine;
using Xunit;

public class HealthTests
{
    [Fact]
    public void FractionalDamageFromOneHealthKillsAndTheKillableHearsDeathOnce()
    {
        Health health = null;
        TestScene.Load(() =>
        {
            GameObject effect = Kit.Prefab(Kit.Make("Effect"));
            GameObject barrel = Kit.Make("Barrel");
            Kit.Add<CreateEffectOnDeath>(barrel, "_effectPrefab", effect);
            health = Kit.Add<Health>(barrel, "_maxHealth", 1, "_damageSound", Kit.Sound("Hit"), "_deathSound", Kit.Sound("Die"));
        });

        health.TakeDamage(0.4f);
        health.TakeDamage(0.4f);

        Assert.True(health.IsDead);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Effect(Clone)");
    }
}
