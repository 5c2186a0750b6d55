/*
 * Checks picking up and throwing weapons, the ammo and health pickups, and a mine placed in the
 * Brute's path. Each test moves the player with typed commands or teleports and reads the state
 * text or scene objects.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
    [Fact]
    public void FullHandsWalkOverTheLauncherAndAThrowFreesThemToTakeIt()
    {
        Play.Level();
        // This walk passes over the launcher, yet with the pistol in hand it is not taken.
        Play.Type("hold W 0.55", "hold A 0.35", "wait 0.3");
        Assert.Contains("weapon Pistol ammo 8", Play.State);

        Play.Type("press Mouse1", "wait 0.5");
        // The thrown pistol has no parent and has flown past z 8, and the walk back over the
        // launcher takes it with 3 rockets.
        Transform pistol = Play.Find<Transform>("Pistol(Clone)");
        Assert.Null(pistol.parent);
        Assert.True(pistol.position.z > 8f);
        Assert.Contains("weapon Launcher ammo 3", Play.State);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void TheAmmoPickupRefillsTheHeldWeapon()
    {
        Play.Level();
        Play.Type("press Mouse0", "wait 0.3", "press Mouse0");
        Assert.Contains("weapon Pistol ammo 6", Play.State);

        // After two shots, 0.4 s of walking left over the ammo pickup refills the pistol to 8, and
        // the pickup is gone.
        Play.Type("hold A 0.4");
        Assert.Contains("weapon Pistol ammo 8", Play.State);
        Assert.Null(Play.Find<Pickup>("AmmoPickup"));
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void TheHealthPickupRestoresAndComesBackFiveSecondsLater()
    {
        Play.Level();
        Play.Player.Health.TakeDamage(60f);
        // The pickup is taken during this walk; 0.5 s back plus 4 s of waiting leaves it still
        // gone, and 0.6 s more passes five seconds and it returns.
        Play.Type("hold D 0.5");
        Assert.Equal(100f, Play.Player.Health.CurrentHealth);
        Assert.Null(Play.Find<Pickup>("HealthPickup(Clone)"));

        Play.Type("hold A 0.5", "wait 4");
        Assert.Null(Play.Find<Pickup>("HealthPickup(Clone)"));
        // The player must stand away from the pickup's spot, below x 6, so its return is not taken
        // again at once.
        Assert.True(Play.Player.transform.position.x < 6f, "x " + Play.Player.transform.position.x);
        Play.Type("wait 0.6");
        Assert.NotNull(Play.Find<Pickup>("HealthPickup(Clone)"));
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }

    [Fact]
    public void APlacedMineArmsAndBlowsUpTheBruteThatRunsOverIt()
    {
        Play.Level();
        Play.Type("press Mouse1", "wait 0.5", "hold W 0.55", "hold D 0.35", "wait 0.3");
        Assert.Contains("weapon MineLayer ammo 2", Play.State);

        // Facing the Brute from (5, 0, 6), looking down at the floor two metres along its way.
        Play.Player.Movement.Teleport(new Vector3(5f, 0f, 6f), Quaternion.Euler(0f, 10.3f, 0f));
        // After this shot one mine remains, and the placed mine's light shows the unarmed
        // material.
        Play.Type("look 0 -28.5", "wait 0.2", "press Mouse0");
        Assert.Contains("weapon MineLayer ammo 1", Play.State);
        TripMine mine = Object.FindObjectOfType<TripMine>();
        Renderer light = mine.GetComponentInChildren<Renderer>();
        Assert.Equal("MineUnarmed", light.sharedMaterial.name);

        // Within 1.1 s the light has switched to the armed material.
        Play.Type("wait 1.1");
        Assert.Equal("MineArmed", light.sharedMaterial.name);

        // With the door gone the Brute reaches the mine within three seconds; == null is true once
        // Unity has destroyed the mine object.
        Play.Find<Door>("Door").Explode(Vector3.forward);
        Play.Type("wait 3");
        Assert.True(Play.Find<Enemy>("Brute").Health.IsDead);
        Assert.True(mine == null);
        Assert.DoesNotContain("exception", Play.Output.ToString());
    }
}
