/*
 * Checks shooting: ammo use, impact and hole effects, fire cooldown, kills with blood and
 * knockback, the rocket and barrel blasts, and which enemies hear a shot. Count tallies scene
 * objects by name, so spawned effects are checked by their "(Clone)" names.
 */
using UnityEngine;
using Xunit;

public class ShootingTests
{
    /// <summary>
    /// Counts every Transform in the scene whose name matches exactly, so a miss returns 0.
    /// </summary>
    private static int Count(string name)
    {
        int count = 0;
        foreach (Transform found in Object.FindObjectsOfType<Transform>())
        {
            count += found.name == name ? 1 : 0;
        }
        return count;
    }

    [Fact]
    public void EachShotUsesARoundLeavesHolesInWallsOnlyAndAnEmptyPistolClicks()
    {
        Play.Level();
        // The first shot from the start leaves an impact but no hole, since no wall is hit.
        Play.Type("press Mouse0");
        Assert.Contains("weapon Pistol ammo 7", Play.State);
        Assert.Equal(1, Count("BulletImpact(Clone)"));
        Assert.Equal(0, Count("BulletHole(Clone)"));

        // Turned right to face the east wall.
        Play.Type("look 66 0", "wait 0.5", "press Mouse0");
        Assert.Equal(1, Count("BulletHole(Clone)"));

        // Rounds so far: 8 - 2 = 6, then six more shots reach 0 with 7 holes; the last press finds
        // the pistol empty, adds no hole and plays NoAmmo.
        for (int i = 0; i < 6; i++)
        {
            Play.Type("wait 0.3", "press Mouse0");
        }
        Play.Type("wait 0.3", "press Mouse0");
        Assert.Contains("weapon Pistol ammo 0", Play.State);
        Assert.Equal(7, Count("BulletHole(Clone)"));
        Assert.Contains("sound: NoAmmo", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void NeitherTheStartingClickNorAPressWithinTheCooldownFires()
    {
        Play.Title();
        // A Mouse0 right after Return fires nothing; later the second of two back-to-back presses
        // falls within the cooldown, and one 0.2 s on fires.
        Play.Type("press Return", "press Mouse0");
        Assert.Contains("weapon Pistol ammo 8", Play.State);

        Play.Type("wait 1", "press Mouse0", "press Mouse0");
        Assert.Contains("weapon Pistol ammo 7", Play.State);
        Play.Type("wait 0.2", "press Mouse0");
        Assert.Contains("weapon Pistol ammo 6", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void AShotKillsTheEnemyItHitsSpillsBloodAndKnocksTheCorpseBack()
    {
        Play.Level();
        Play.Player.Movement.Teleport(new Vector3(3f, 0f, 12f), Quaternion.identity);
        Transform head = Play.Find<EnemyPart>("Head").transform;
        // The head's z is taken before the shot, so the corpse must move more than 0.3 m back.
        float headZ = head.position.z;
        Play.Type("press Mouse0", "wait 0.1");

        Assert.True(Play.Find<Enemy>("Gunner").Health.IsDead);
        Assert.True(head.position.z > headZ + 0.3f);
        Assert.Equal(1, Count("BloodImpact(Clone)"));
        Assert.Equal(1, Count("BloodAttach(Clone)"));
        // Two spray effects appear in all, from any of the three variants.
        Assert.Equal(2, Count("BloodSpray1(Clone)") + Count("BloodSpray2(Clone)") + Count("BloodSpray3(Clone)"));
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void ARocketKillsTheEnemyAndSetsOffTheBarrel()
    {
        Play.Level();
        // Throwing the pistol and walking this path picks up the launcher, as in WeaponTests,
        // which holds 3 rockets until the shot leaves 2.
        Play.Type("press Mouse1", "wait 0.5", "hold W 0.55", "hold A 0.35", "wait 0.3");
        Play.Player.Movement.Teleport(new Vector3(7f, 0f, 13f), Quaternion.identity);
        Play.Type("press Mouse0", "wait 0.5");

        Assert.Contains("weapon Launcher ammo 2", Play.State);
        Assert.True(Play.Find<Enemy>("Brute").Health.IsDead);
        Assert.True(Play.Find<Health>("Barrel").IsDead);
        Assert.Equal(1, Count("ExplosionEffect(Clone)"));
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void TheBarrelWoundsAnEnemyAtTheEdgeOfItsBlastOnceThoughItReachesBodyAndHead()
    {
        Play.Level();
        Enemy brute = Play.Find<Enemy>("Brute");
        // The Brute is placed at the edge of the barrel's blast; 1 health left shows one hit,
        // though body and head are both in reach.
        brute.transform.position = new Vector3(6f, 0f, 18.5f);
        Play.Type("wait 0.1");
        Play.Find<Health>("Barrel").TakeDamage(1);
        Play.Type("wait 0.1");

        Assert.Equal(1f, brute.Health.CurrentHealth);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void ShotsAlertOnlyTheEnemiesOfTheShootersRoomNetwork()
    {
        Play.Level();
        Play.Type("press Mouse0");
        // Before the door blows, a shot from the start alerts no enemy.
        Assert.DoesNotContain("alert Alerted", Play.State);

        Play.Find<Door>("Door").Explode(Vector3.forward);
        Play.Player.Movement.Teleport(new Vector3(0.6f, 0f, 5f), Quaternion.identity);
        // With the door gone and the player at (0.6, 0, 5), 0.4 s leaves both enemies Curious, and
        // the next shot sets both to attack.
        Play.Type("wait 0.4");
        Assert.Equal(AlertLevel.Curious, Play.Find<Enemy>("Gunner").AlertLevel);
        Assert.Equal(AlertLevel.Curious, Play.Find<Enemy>("Brute").AlertLevel);

        Play.Type("press Mouse0");
        Assert.Contains("alert Alerted state GunAttackState", Play.State);
        Assert.Contains("alert Alerted state MeleeAttackState", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
